/*
 * On each stop lose-time hint event, shows the sender's integer on a label, restarts the label's
 * alpha tween from the beginning and plays the sound. This component never hides the label itself.
 */
using UnityEngine;

public class UIMainGame_Component_Stop_LoseTime : Controller {

	public UILabel mLoseLabel;
	
	public TweenAlpha mAlpha;
	
	public AudioSource mAudio;

	void OnEnable()
	{
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_HINT_STOP_LOSE_TIME,OnHandleStopLoseTime);
	}
	
	void OnDisable()
	{
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_HINT_STOP_LOSE_TIME,OnHandleStopLoseTime);
	}
	
	object OnHandleStopLoseTime(object pSender)
	{
		mLoseLabel.gameObject.SetActive(true);
		mLoseLabel.text = ((int)pSender).ToString();
		mAlpha.ResetToBeginning();
		mAlpha.PlayForward();
		mAudio.Play();
		return null;
	}
}
