// Stand-in for Unity's AndroidJavaClass: looks a channel SDK's Java activity class up by name on the stand-in Java side.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(ChannelSdkActivity.FindClass(className))
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
			if (mJavaObject == null)
				throw new System.Exception("java.lang.ClassNotFoundException");
			mJavaObject.Invoke(methodName, args);
		}

		// The activities' static getInstance() gives the one activity object of that class.
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (mJavaObject == null)
				throw new System.Exception("java.lang.ClassNotFoundException");
			// Ignores methodName and args; Unity's calls that Java method.
			object ret = new AndroidJavaObject(mJavaObject);
			return (ReturnType)ret;
		}
	}
}
