// Stand-in for com.unity3d.player.UnityPlayer.UnitySendMessage, by which the channel SDKs' Java side calls back into the game.
using UnityEngine;

public static class UnityPlayer
{
	public static void UnitySendMessage(string gameObjectName, string methodName, string message)
	{
		GameObject receiver = GameObject.Find(gameObjectName);
		if (receiver == null)
		{
			Debug.Log("UnitySendMessage: no GameObject " + gameObjectName + " for " + methodName);
			return;
		}
		receiver.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
	}
}
