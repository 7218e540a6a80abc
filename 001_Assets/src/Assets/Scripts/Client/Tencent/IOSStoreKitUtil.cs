/*
 * Wraps the App Store plugin's init and purchase calls so that they reach the plugin only when the
 * app is not running in the macOS editor. On that editor, both calls do nothing. The device
 * identifier getter uses the same platform check.
 */
using UnityEngine;

public class IOSStoreKitUtil
{

    //ios Store 插件调用
    private static void InitStoreKit(string gameObject, string method)
    {
        // The game object and method names are handed to the plugin unchanged.
        AppStoreKit.Init(gameObject, method);
    }

    public static void initAppStore(string gameObject, string method)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            InitStoreKit(gameObject, method);
        }
    }

    private static void PayWithProduct(int productId)
    {
        AppStoreKit.Pay(productId);
    }

    public static void payIOSStore(int productId)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            PayWithProduct(productId);
        }
    }

    private static string getDeviceUniversallyUniqueIdentifier()
    {
        return string.Empty;
    }

    public static string getIOSDeviceUUID()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            return getDeviceUniversallyUniqueIdentifier();
        }
        else
        {
            return string.Empty;
        }
    }
}
