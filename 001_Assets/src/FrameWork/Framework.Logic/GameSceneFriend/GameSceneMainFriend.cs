/*
 * Finishes scene setup on a timer: starting init sets both flags and runs the base init, then a
 * coroutine waits 0.15 seconds before calling InitSceneOver.
 */
using UnityEngine;
using System.Collections;

public class GameSceneMainFriend : GameSceneBase
{
	public UIFriendCarPort m_CarPort;

	private bool IsInitScene = false;
	private bool IsInitOver = false;

	public override void InitSceneStart(object pSender)
	{
		IsInitScene = true;
		IsInitOver = true;
		base.InitSceneStart(pSender);
		StartCoroutine(WaitToSceneOver(0.15f));
	}

	public override void InitSceneOver()
	{
		base.InitSceneOver();
	}

	protected override void Update()
	{
		base.Update();
		// Once IsInitOver is set, Update does nothing beyond the base update.
		if (IsInitOver)
		{
			return;
		}
		if (IsInitScene)
		{
			LogManager.Log("IsInitScene && m_CarPort.mIsInit");
			IsInitOver = true;
			StartCoroutine(WaitToSceneOver(0.4f));
		}
	}

	private IEnumerator WaitToSceneOver(float WaitTime)
	{
		yield return new WaitForSeconds(WaitTime);
		//scene loading success
		InitSceneOver();
	}
}
