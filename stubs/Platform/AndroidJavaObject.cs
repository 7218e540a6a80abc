// Stand-in for Unity's AndroidJavaObject: a handle on an object of the channel SDKs' Java side (no JVM; see ChannelSdkActivity).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal ChannelSdkActivity mJavaObject;

		internal AndroidJavaObject(ChannelSdkActivity javaObject)
		{
			mJavaObject = javaObject;
		}

		public void Call(string methodName, params object[] args)
		{
			mJavaObject.Invoke(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object ret = mJavaObject.Invoke(methodName, args);
			if (ret == null)
				return default(ReturnType);
			return (ReturnType)ret;
		}

		public void Dispose()
		{
		}
	}
}
