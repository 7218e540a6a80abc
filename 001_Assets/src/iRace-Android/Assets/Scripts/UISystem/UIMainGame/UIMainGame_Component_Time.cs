/*
 * Formats race time for a label. Some combinations of game type and rule type count down the
 * remaining time; every other combination shows elapsed time. Both values are multiplied by 100
 * before they go to OtherTool.intToDataTimeStr.
 */
using UnityEngine;

public class UIMainGame_Component_Time : MonoBehaviour {

	public TweenColor mTweenAction;

	public UILabel mTimeLabel;

	public void SetTime(float MoveTime,float LimitTime,uint GameType,uint RuleType)
	{
		if(GameType == 2 ||
		   (GameType == 3 && (RuleType == 10 || 
		                      RuleType == 11 || 
		                      RuleType == 12)) ||
		   GameType == 5 ||
		   GameType == 10 ||
		   GameType == 9 ||
		   (GameType == 11 && (RuleType == 16 || RuleType == 18 || RuleType == 17)))
		{
			int mTempTime = (int)((LimitTime - MoveTime)*100);
			mTimeLabel.text = OtherTool.intToDataTimeStr(mTempTime);
			// Because the times are scaled by 100, 1000 here means 10 units of the input time. At
			// or below it the color tween starts once; rising above it stops the tween and
			// restores the start color. For example, LimitTime 60 and MoveTime 52.5 give 750, so
			// the tween runs.
			if(mTempTime <= 1000 && mTweenAction.enabled == false)
			{
				mTweenAction.enabled = true;
				mTweenAction.ResetToBeginning();
				mTweenAction.Play(true);
			}else if(mTempTime > 1000 && mTweenAction.enabled == true){
				mTweenAction.ResetToBeginning();
				mTweenAction.enabled = false;
				mTimeLabel.color = mTweenAction.from;
			}
		}else{
			mTimeLabel.text = OtherTool.intToDataTimeStr((int)(MoveTime * 100));
		}
	}
}
