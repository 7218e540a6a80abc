// Stand-in for the iPhone package's native StoreKit plugin (IOSStoreKitUtil's InitStoreKit and PayWithProduct): it keeps
// the GameObject and method that the plugin answers, and answers every purchase unpaid with the plugin's failure word
// ("falied", as PlatformsPortal_iOS.GetTransactionReceipt reads it), through UnitySendMessage.
public static class AppStoreKit
{
	static string s_Receiver;
	static string s_Method;

	public static void Init(string gameObject, string method)
	{
		s_Receiver = gameObject;
		s_Method = method;
	}

	public static void Pay(int productId)
	{
		if (s_Receiver != null)
			UnityPlayer.UnitySendMessage(s_Receiver, s_Method, "falied");
	}
}
