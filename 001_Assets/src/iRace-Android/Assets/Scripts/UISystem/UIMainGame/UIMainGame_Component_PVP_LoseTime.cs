/*
 * Shows a fading number each time a PVP lose-time hint event arrives, restarting an alpha tween
 * and a sound, and stops showing hints once an instance update reports a user quit. Each hint adds
 * one to a counter and each finished animation removes one. The label is hidden only when the
 * counter's Remove returns true, so an earlier animation that finishes cannot hide a label that a
 * later hint restarted.
 */
using UnityEngine;

public class UIMainGame_Component_PVP_LoseTime : Controller {

	public UILabel mLoseLabel;

	public TweenAlpha mAlpha;

	public AudioSource mAudio;

	private Counter mShowLabelCount = new Counter();

	private bool mIsReceiveResult = false;

	void OnEnable()
	{
		RegistListen(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_UDPATE,OnHandlePVPInfo);
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_HINT_PVP_LOSE_TIME,OnHandlePVPLoseTime);
	}

	void OnDisable()
	{
		UnRegistListen (GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_UDPATE, OnHandlePVPInfo);
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_HINT_PVP_LOSE_TIME,OnHandlePVPLoseTime);
	}

	object OnHandlePVPLoseTime(object pSender)
	{
		if(mIsReceiveResult)
			return null;
		mShowLabelCount.Add();
		mLoseLabel.gameObject.SetActive(true);
		mLoseLabel.text = ((int)pSender).ToString();
		mAlpha.ResetToBeginning();
		mAlpha.PlayForward();
		mAudio.Play();
		return null;
	}

	public void OnFinishAni()
	{
		if(mShowLabelCount.Remove())
		{
			mLoseLabel.gameObject.SetActive(false);
		}
	}

	object OnHandlePVPInfo(object pSender)
	{
		zenvodor.protocol.ss2c.NotifyInstanceInfoUpdate mNotify = (zenvodor.protocol.ss2c.NotifyInstanceInfoUpdate)pSender;
		if(mNotify.type == zenvodor.app.scene.InstanceEventType.USER_QUIT)
		{
			// After a quit arrives, every later hint returns at once for the rest of this
			// component's life.
			mIsReceiveResult = true;
			mLoseLabel.gameObject.SetActive(false);
		}
		return null;
	}
}
