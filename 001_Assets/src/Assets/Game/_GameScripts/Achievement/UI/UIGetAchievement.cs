/*
 * Shows the popup for a newly earned achievement: ShowUI reads an AchievementConfigInfo from the
 * sender, fills in the title and icon, and plays the gain sound. Clicking OK runs
 * CheckAchievement, which asks the achievement data manager for the next new achievement. If there
 * is one, the popup is hidden and shown again with it, so each click steps through the queue. If
 * there is none, UIProfile opens instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGetAchievement : UIBase
{
    public UILabel NameLabel;
    public GameObject OKButton;
    public UITexture Icon;

    public override void ShowUI(object pSender)
    {
        //首先执行基类方法
        base.ShowUI(pSender);

        // Any other sender type leaves the label and icon as they were, but the sound below still
        // plays.
        AchievementConfigInfo info = pSender as AchievementConfigInfo;
        if(info != null)
        {
            NameLabel.text = info.Title;
            Icon.mainTexture = ResourcesManager.Singleton().LoadIconAchievementTexture(info.Icon, true);
            Icon.MakePixelPerfect();
        }

        //声效
        SoundManager.Singleton().m_SoundEffect.Play(SoundID.Achievement_Gain, -1);
    }

	void Start () 
    {
	    
	}

    void Update()
    {
        
    }

    //按钮响应
    public void OnClickOKButton()
    {
        LogManager.Log("按钮注册成功：点击知道了按钮！");

        CheckAchievement();
        
    }

    public void CheckAchievement()
    {
        AchievementConfigInfo info = AchievementDataManager.Singleton().GetFristNewAchievement(true);
        //如果还有新成就没有显示
        if(info != null)
        {
            // The popup is hidden before it is shown again, so this same UI reopens and ShowUI
            // runs with the next achievement.
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGetAchievement");
            ShowUIInfo showUIinfo = new ShowUIInfo();
            showUIinfo.UIName = "UIGetAchievement";
            showUIinfo.pSender = info;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIinfo);
        }
        else
        {
            //显示角色界面
            List<object> array = new List<object>();
            ShowUIInfo showUIinfo = new ShowUIInfo();
            showUIinfo.UIName = "UIProfile";
            array.Add(UIProfile.TAG_POT);
            array.Add(true);
            showUIinfo.pSender = array;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIinfo);
        }
    }
}
