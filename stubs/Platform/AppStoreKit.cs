// Stand-in for the iPhone package's native StoreKit plugin (IOSStoreKitUtil's InitStoreKit and PayWithProduct): it keeps
// the GameObject and method that the plugin answers, and answers every purchase unpaid with the plugin's failure word
// ("falied", as PlatformsPortal_iOS.GetTransactionReceipt reads it), through UnitySendMessage on a following frame, as a
// plugin's message reaches the game's main loop after the pay call has returned.
using System.Collections;
using UnityEngine;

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
		GameObject receiver = s_Receiver == null ? null : GameObject.Find(s_Receiver);
		if (receiver != null)
			receiver.GetComponent<MonoBehaviour>().StartCoroutine(Answer());
	}

	static IEnumerator Answer()
	{
		yield return null;
		UnityPlayer.UnitySendMessage(s_Receiver, s_Method, "falied");
	}
}
