/*
 * Calls into Java through Unity's AndroidJavaClass and AndroidJavaObject. Static methods go to the
 * class named by mSDKClassName. Instance methods go to the object returned by its static getter,
 * which is cached after the first successful fetch. Both name fields must be set before the first
 * call. The virtual methods return false or an empty string until a channel subclass overrides
 * them.
 */
using UnityEngine;
using System;

// 渠道SDK在Unity一侧的封装基类：通过Java层的单例Activity调用SDK，结果由Java层以UnitySendMessage回调到各渠道的Receiver.
public class PlatformSDK
{
    public string mSDKClassName = string.Empty;            // Java层Activity类名
    public string mSDKGetInstanceFuncName = string.Empty;  // 取得Activity单例的静态方法名

    AndroidJavaObject mSDKInstance = null;

    AndroidJavaObject GetSDKInstance()
    {
        // A null result leaves mSDKInstance null, so the next call fetches it again.
        if (mSDKInstance == null)
        {
            AndroidJavaClass sdkClass = new AndroidJavaClass(mSDKClassName);
            mSDKInstance = sdkClass.CallStatic<AndroidJavaObject>(mSDKGetInstanceFuncName);
        }
        return mSDKInstance;
    }

    // isStatic: 是否静态方法; rc: 调用出错时为true.
    public void InvokeJavaMethod(bool isStatic, string methodName, object[] param, ref bool rc)
    {
        InvokeJavaMethod<object>(isStatic, methodName, param, ref rc);
    }

    public T InvokeJavaMethod<T>(bool isStatic, string methodName, object[] param, ref bool rc)
    {
        // rc is reset on entry, so it reports only this call.
        rc = false;
        if (param == null)
        {
            // A null param becomes an empty array, so the Java method is called with no arguments.
            param = new object[0];
        }
        try
        {
            if (isStatic)
            {
                AndroidJavaClass sdkClass = new AndroidJavaClass(mSDKClassName);
                // T = object means the method returns nothing: the non-generic CallStatic runs and
                // default(T), which is null, comes back.
                if (typeof(T) == typeof(object))
                {
                    sdkClass.CallStatic(methodName, param);
                    return default(T);
                }
                return sdkClass.CallStatic<T>(methodName, param);
            }
            AndroidJavaObject sdk = GetSDKInstance();
            if (typeof(T) == typeof(object))
            {
                sdk.Call(methodName, param);
                return default(T);
            }
            return sdk.Call<T>(methodName, param);
        }
        catch (Exception e)
        {
            // Any exception is logged and reported through rc = true, and the caller gets
            // default(T), for example 0 for int or null for string.
            Debug.LogError("InvokeJavaMethod " + mSDKClassName + "." + methodName + " failed:" + e.Message);
            rc = true;
        }
        return default(T);
    }

    public virtual bool InitSDK(SDKInitInfo initInfo)
    {
        return false;
    }

    public virtual bool Login(SDKLoginParams loginParams)
    {
        return false;
    }

    public virtual bool Logout(SDKLogoutParams logoutParams)
    {
        return false;
    }

    public virtual bool DoPay(SDKPayInfo payInfo)
    {
        return false;
    }

    public virtual bool SetUserInfo(SDKUserInfo userInfo)
    {
        return false;
    }

    public virtual bool IsLogined()
    {
        return false;
    }

    public virtual string GetSessionID()
    {
        return string.Empty;
    }
}
