/*
 * Control-scheme switch panel: it sends a stop event while enabled and a continue event when
 * disabled. A click sends a switch event with the integer parsed from this object's name, but only
 * if that value differs from the current setting. A stored setting of zero or less shows mEffect
 * at Start.
 */
using UnityEngine;

public class UIMainGame_Component_SwitchControl : UIBase {
	public GameObject mEffect;

	private int CurrentControl;

	void Start()
	{
		CurrentControl = GlobalValueManager.GetIsEnableOtherControl();
		if(CurrentControl <= 0)
		{
			mEffect.SetActive(true);
		}
	}

	void OnEnable()
	{
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP,null);
	}

	void OnDisable()
	{
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE,null);
	}

	public void ClickSwitch(object pSender)
	{
		LogManager.Log(pSender);
		// int.Parse throws if the object's name is not an integer.
		int TargetValue = int.Parse(gameObject.name);
		if(TargetValue != CurrentControl)
		{
			CurrentControl = TargetValue;
			SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_CONTROL,TargetValue);
		}
	}
}
