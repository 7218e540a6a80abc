/*
 * Popup that shows a race's detailed description. ShowUI takes a RaceDataInfo, titles the popup
 * with the race name followed by "介绍", and joins the Imfor entries separated by blank lines.
 * Either close button hides the popup through the UI hide event.
 */
using UnityEngine;

/*
 * date  ：2012-05-02
 * desc  ：显示赛事详细信息
 */
public class UIShowRaceTips : UIBase {

	public UILabel titleLabel;
	public UILabel tipsLabel;
	public GameObject closeButton;
    public GameObject cloaseButton_1;

	private RaceDataInfo currentRace;

	void Start()
	{
		UIEventListener.Get(closeButton).onClick = CloseButtonOnClick;
        UIEventListener.Get(cloaseButton_1).onClick = CloseButtonOnClick;
	}

	void Update()
	{

	}

	void CloseButtonOnClick( GameObject arg )
	{
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShowRaceTips");
	}

	public override void ShowUI (object pSender)
	{
		currentRace = pSender as RaceDataInfo;
		titleLabel.text = currentRace.Name + "介绍";
		tipsLabel.text = string.Empty;
		// ["A","B","C"] becomes "A\n\nB\n\nC"; an empty array leaves the text empty.
		for(int i=0;i<currentRace.Imfor.Length;i++)
		{
			tipsLabel.text += currentRace.Imfor[i];
			if(i != currentRace.Imfor.Length - 1)
			{
				tipsLabel.text += "\n\n";
			}
		}
	}
}
