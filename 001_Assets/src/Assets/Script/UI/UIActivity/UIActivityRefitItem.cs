/*
 * Displays one achievement row: its intro, icon and gold reward, plus a claim button, a finished
 * marker or a progress label and slider, chosen from the achievement's state. `show` stores the
 * data and config and refreshes the row. While the row is enabled, achievement-change messages
 * whose type matches the config's main type reload the data from `AchievementDataManager` and
 * refresh again. Clicking claim sends an award request and flies a gold effect from `coinSprite`
 * to the profile title panel's gold icon, which pulses once the flight ends. Two test buttons,
 * shown when `AchievementDataManager.AchievementTest` is set, send test progress for this
 * achievement.
 */
using UnityEngine;
using System.Collections;
using System;
using zenvodor.app.achievement;

public class UIActivityRefitItem : Controller
{
    public UILabel IntroLabel = null;
    public UILabel GoldNumLabel = null;
    public UILabel RateLabel = null;
    public UIButton DrawButton = null;
    public UIButton TestButton = null;
    public UIButton Test2Button = null;
    public UIButton FinishedButton = null;
    public UISlider RateSlider = null;

    public GameObject coinSprite = null;

    public UITexture m_icon;

    public AchievementConfigInfo m_config;
    public GameObject m_eff;

    private TitlePanelControl titlePanel;

    private DataAchievementInfo m_Data;

    /// <summary>
    /// Holds the UI named "UIProfile". It is looked up in `Start` and again in `PlayGainAwardEff`
    /// if it is still null, so the gold flight can target its title panel.
    /// </summary>
    UIBase uiProfile = null;

    #region [initial]
    // Use this for initialization
    void Start()
    {
        uiProfile = UIManager.Singleton().GetCurrentUIWithName("UIProfile");
        TestButton.gameObject.SetActive(AchievementDataManager.AchievementTest);
        Test2Button.gameObject.SetActive(AchievementDataManager.AchievementTest);
    }
    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region [regist event]
    void OnEnable()
    {
        // Registered here and removed in `OnDisable`, so a row that is hidden or disabled does not
        // refresh from change messages.
        RegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
    }

    void OnDisable()
    {
        UnRegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
    }
    #endregion

    #region [on message]
    private object OnAchievementChange(object pSender)
    {
        zenvodor.protocol.ss2c.RepAchievementChange achievementChange = pSender as zenvodor.protocol.ss2c.RepAchievementChange;
        // Messages are ignored until `show` has supplied data.
        if (achievementChange != null && m_Data != null && achievementChange.type == m_config.MainType)
        {
            // The manager's record replaces the stored one, and the config is reattached to it
            // before the refresh.
            m_Data = AchievementDataManager.Singleton().GetAchievementInfo(achievementChange.type);
            m_Data.Config = m_config;
            updateData();
        }
        return null;
    }
    #endregion

    #region [show information]
    public void show(DataAchievementInfo data, AchievementConfigInfo config)
    {
        m_Data = data;
        m_config = config;
        // With null data nothing is stored for display. With a null config the data is kept but
        // the row is not refreshed.
        if (m_Data == null) return;
        if (m_config != null)
        {
            updateData();
        }
    }

    private void updateData()
    {
        IntroLabel.text = m_config.Intro;
        m_icon.mainTexture = ResourcesManager.Singleton().LoadIconAchievementTexture(m_config.Icon);
        m_icon.MakePixelPerfect();
        GoldNumLabel.text = "+" + m_config.RewardValue.ToString();
        // The effect is off unless the claim state turns it back on below.
        m_eff.gameObject.SetActive(false);
        // With no `Elem`, only the intro, icon and reward are set, and the buttons and slider keep
        // whatever state they had.
        if (m_Data.Elem != null)
        {
            // Claimable is tested before finished, so a row that reports both shows the claim
            // button.
            if (m_Data.IsCanDraw())
            {
                DrawButton.gameObject.SetActive(true);
                RateLabel.gameObject.SetActive(false);
                RateSlider.gameObject.SetActive(false);
                FinishedButton.gameObject.SetActive(false);
                m_eff.gameObject.SetActive(true);
            }
            else if (m_Data.IsFinished())
            { //领取奖励了
                DrawButton.gameObject.SetActive(false);
                RateLabel.gameObject.SetActive(false);
                RateSlider.gameObject.SetActive(false);
                FinishedButton.gameObject.SetActive(true);
            }
            else
            {
                RateLabel.text = "" + m_Data.Elem.progress_count;
                // The slider is progress over target as a fraction; for example, progress 3 with
                // target 10 gives 0.3.
                RateSlider.value = (float)m_Data.Elem.progress_count / (float)m_config.TargetValue;
                DrawButton.gameObject.SetActive(false);
                RateLabel.gameObject.SetActive(true);
                RateSlider.gameObject.SetActive(true);
                FinishedButton.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region [on clicked]
    public void OnClickDraw()
    {
        if (m_Data == null || m_Data.Elem == null) return;
        zenvodor.protocol.c2ss.ReqGetAchievementAward packet = new zenvodor.protocol.c2ss.ReqGetAchievementAward();
        packet.achievement_type = (AchievementType)m_Data.Elem.type;
        // The award request names the element's type and the config's `Progress` step, narrowed to
        // a byte.
        packet.award_progress = (byte)m_config.Progress;
        SendEvent((int)(GameEvent.WebEvent.kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD), packet);

        // The effect plays as soon as the request is sent, without waiting for a reply.
        PlayGainAwardEff();
    }

    public void OnTest()
    {
        if (m_Data == null || m_config == null) return;
        zenvodor.protocol.c2ss.ReqAchievementTest packet = new zenvodor.protocol.c2ss.ReqAchievementTest();
        packet.achievement_type = (AchievementType)(byte)m_config.MainType;
        // Adds one step of progress; `OnTest2` sends the full target value instead.
        packet.progress_count = 1;
        SendEvent((int)(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST), packet);
    }
    public void OnTest2()
    {
        if (m_Data == null || m_config == null) return;
        zenvodor.protocol.c2ss.ReqAchievementTest packet = new zenvodor.protocol.c2ss.ReqAchievementTest();
        packet.achievement_type = (AchievementType)(byte)m_config.MainType;
        packet.progress_count = (UInt32)m_config.TargetValue;
        SendEvent((int)(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST), packet);
    }
    #endregion


    #region
    void PlayGainAwardEff()
    {
        if (uiProfile == null)
            uiProfile = UIManager.Singleton().GetCurrentUIWithName("UIProfile");
        // Without the profile UI there is no target, so no effect plays.
        if (uiProfile == null) return;
        // This duration is used for the effect's auto-destroy timeout, the tween length and the
        // delay before `PlayGoldEff`, so the effect vanishes as it arrives and the icon pulses at
        // that moment.
        float time = 0.3f;
        Vector3 start_pos = coinSprite.transform.position;
        GameObject eff = UnityEngine.Object.Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(EffectID.GAIN_GOLD)) as GameObject;
        eff.AddComponent("EffectAutoDestroy");
        eff.GetComponent<EffectAutoDestroy>().TimeOut = time;
        GameObjectTool.AttachToFatherWithRestore(eff, this.gameObject);
        NGUITools.SetLayer(eff, this.gameObject.layer);
        eff.transform.position = new Vector3(start_pos.x, start_pos.y, -3f);

        Hashtable nTou = new Hashtable();
        Camera ui_cam = NGUITools.FindCameraForLayer(uiProfile.gameObject.layer);
        // The gold icon's position goes from world to screen through the profile UI's camera, then
        // back to world through this row's camera, so the tween target lies in the same space as
        // the effect.
        Vector3 screen_pos = ui_cam.WorldToScreenPoint(uiProfile.m_TitlePanelControl.m_goldIcon.transform.position);

        Camera game_cam = NGUITools.FindCameraForLayer(this.gameObject.layer);//场景摄像机
        Vector3 world_pos = game_cam.ScreenToWorldPoint(screen_pos);

        nTou.Add("position", world_pos);
        nTou.Add("time", time);
        nTou.Add("easeType", iTween.EaseType.easeOutSine);
        iTween.MoveTo(eff, nTou);

        Invoke("PlayGoldEff", time);
    }

    void PlayGoldEff()
    {
        if (uiProfile != null)
            uiProfile.m_TitlePanelControl.PlayGoldScale(false);
    }
    #endregion
}
