/*
 * Shows a localized tip on start; the click handler hides this window and sends the lottery
 * come-back event.
 */
using UnityEngine;
using static GameEvent;

public class UILotteryAward : UIBase {

    public UILabel m_tip;

	// Use this for initialization
	void Start () {
        m_tip.text = Localization.Get("UILottery_11", true);
	}
	
	public void OnClickComeBackStart()
    {
        SendEvent(UIEvent.EVENT_UI_HIDE_UI, "UILotteryAward");
        SendEvent(GameEvent.EventLottery.EVENT_LOTTERY_COMEBACK, null);
    }
}
