/*
 * Shows one achievement row. show stores the row's data and config, and updateData fills in the
 * intro, icon and reward, then chooses whether the draw button, the finished button or the
 * progress bar is visible. While enabled, the row listens for achievement-change messages and
 * reloads its data when the changed type matches its config's main type. Clicking draw sends an
 * award request and flies a gold effect from the coin icon to the title panel's gold icon, then
 * scales that icon. The test buttons, shown only when the manager's test flag is set, send test
 * progress requests.
 */
using UnityEngine;

using System;
using System.Collections;

using zenvodor.protocol;
using zenvodor.app.unit;
using zenvodor.app.achievement;
using static zenvodor.protocol.ss2c;

public class UIAchievementItem : Controller {

    public UILabel IntroLabel;

    public UILabel GoldNumLabel;

    public UILabel RateLabel;

    public UIButton DrawButton;
    
    public UIButton TestButton;
    
    public UIButton Test2Button;
    
    public UIButton FinishedButton;

    public UISlider RateSlider;

	public GameObject coinSprite;	// 金币属性图标
	public UITexture m_icon;
		
	public AchievementConfigInfo m_config;
	
	public GameObject m_eff;
		
	private TitlePanelControl titlePanel;
	private DataAchievementInfo m_Data;
	
	private UIBase uiProfile;
	
	
	// Use this for initialization
	void Start () {
		
		// The profile UI is looked up once here, and PlayGainAwardEff and PlayGoldEff rely on it
		// for the title panel and its camera layer.
		uiProfile = UIManager.Singleton().GetCurrentUIWithName("UIProfile");		
		TestButton.gameObject.SetActive(AchievementDataManager.AchievementTest);
		Test2Button.gameObject.SetActive(AchievementDataManager.AchievementTest);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		// This is paired with OnDisable, so a hidden row stops reacting to achievement changes.
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
	}
	
	void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
	}
	
	object OnAchievementChange(object pSender)
    {
		RepAchievementChange repAchievement = pSender as RepAchievementChange;		
		// A row whose show has not supplied data ignores changes, and only the row whose config
		// main type matches the message reloads.
		if (repAchievement != null && m_Data != null && repAchievement.type == m_config.MainType) {
			m_Data = AchievementDataManager.Singleton().GetAchievementInfo(repAchievement.type);
			// This row's config is attached again to the fresh info object taken from the manager
			// before the row is redrawn.
			m_Data.Config = m_config;
			updateData();
		}
		return null;
	}
	
	public void show(DataAchievementInfo data, AchievementConfigInfo config)
    {
		m_Data = data;
		m_config = config;
		
		// With null data the config is still stored but nothing is drawn. With a null config,
		// updateData is skipped because it reads the config without checks.
		if (m_Data == null) {
			return;
		}
		
		if (m_config != null) {
			updateData();
		} 
	}
	
	private void updateData()
	{
        IntroLabel.text = m_config.Intro;
        m_icon.mainTexture = ResourcesManager.Singleton().LoadIconAchievementTexture(m_config.Icon);
        m_icon.MakePixelPerfect();
        GoldNumLabel.text = "+" + m_config.RewardValue;
        // The effect is hidden first and shown again only in the drawable state, so a redrawn row
        // does not keep an old effect.
        m_eff.gameObject.SetActive(false);
		
		// With no element, only the intro, icon and reward are refreshed, and the buttons and
		// progress bar keep their previous visibility.
		if (m_Data.Elem != null)
        {
            // 显示自身状态
			if (m_Data.IsCanDraw())
            {
				DrawButton.gameObject.SetActive(true);
				RateLabel.gameObject.SetActive(false);
				RateSlider.gameObject.SetActive(false);
				FinishedButton.gameObject.SetActive(false);
				m_eff.gameObject.SetActive(true);
			}
            else if (m_Data.IsFinished())
            {
				DrawButton.gameObject.SetActive(false);
				RateLabel.gameObject.SetActive(false);
				RateSlider.gameObject.SetActive(false);
				FinishedButton.gameObject.SetActive(true);
			}
            else
            {
				RateLabel.text = m_Data.Elem.progress_count.ToString();
				// This is the fraction of the target reached, for example progress 3 with target
				// 10 gives 0.3.
				RateSlider.value = ((float)m_Data.Elem.progress_count / (float)m_config.TargetValue);
				DrawButton.gameObject.SetActive(false);
				RateLabel.gameObject.SetActive(true);
				RateSlider.gameObject.SetActive(true);
				FinishedButton.gameObject.SetActive(false);
			}
		}
    }
	
	public void OnClickDraw()
    {
		if (m_Data == null || m_Data.Elem == null) {
			return;
		}
		
		zenvodor.protocol.c2ss.ReqGetAchievementAward req = new zenvodor.protocol.c2ss.ReqGetAchievementAward();
		req.achievement_type = (AchievementType)m_Data.Elem.type;
		// The progress is narrowed to a byte, so values above 255 wrap.
		req.award_progress = (byte)m_config.Progress;
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD, req);
		// The effect plays as soon as the request is sent, without waiting for a reply.
		PlayGainAwardEff();		
	}
	
	public void OnTest()
    {
		if (m_Data == null || m_config == null)
		{
			return;
		}
		
		zenvodor.protocol.c2ss.ReqAchievementTest req = new zenvodor.protocol.c2ss.ReqAchievementTest();
		req.achievement_type = (AchievementType)(byte)m_config.MainType;
		req.progress_count = 1;
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST, req);
	}
	
	public void OnTest2()
    {
		if (m_Data == null || m_config == null)
		{
			return;
		}
		
		zenvodor.protocol.c2ss.ReqAchievementTest req = new zenvodor.protocol.c2ss.ReqAchievementTest();
		req.achievement_type = (AchievementType)(byte)m_config.MainType;
		// Unlike OnTest, which sends 1, this sends the config's full target value.
		req.progress_count = m_config.TargetValue;
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST, req);
	}
	
	// 播放加载金币特效
	private void PlayGainAwardEff()
	{
		// The same duration drives the auto-destroy timeout, the tween time and the delayed
		// PlayGoldEff call, so the icon scales as the effect arrives.
		float duration = 0.3f;
				
		Vector3 goldPos = coinSprite.transform.position;
		GameObject GoldEffectObj = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(EffectID.GAIN_GOLD)) as GameObject;
		GoldEffectObj.AddComponent<EffectAutoDestroy>();
		GoldEffectObj.GetComponent<EffectAutoDestroy>().TimeOut = duration;
		GameObjectTool.AttachToFatherWithRestore(GoldEffectObj, gameObject);
		NGUITools.SetLayer(GoldEffectObj, gameObject.layer);
		GoldEffectObj.transform.position = new Vector3(goldPos.x, goldPos.y, -3);
		
		// 从资源数值处飞出
		Camera cameraSource = NGUITools.FindCameraForLayer(uiProfile.gameObject.layer);
		// The target goes through screen space because the profile UI and this row may be drawn by
		// cameras on different layers.
		Vector3 screenPos = cameraSource.WorldToScreenPoint(uiProfile.m_TitlePanelControl.m_goldIcon.transform.position);
		
		Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
		Vector3 worldPos = camera.ScreenToWorldPoint(screenPos);
		
		Hashtable args = new Hashtable();
		args.Add("position", worldPos);
		args.Add("time", duration);
		args.Add("easeType", iTween.EaseType.easeOutSine);
		iTween.MoveTo(GoldEffectObj, args);		
		// PlayGoldEff is invoked by name, so renaming that method breaks this call without a
		// compile error.
		Invoke("PlayGoldEff", duration);
	}
	
	void PlayGoldEff()
	{
		if (uiProfile != null) {
			uiProfile.m_TitlePanelControl.PlayGoldScale();
		}
	}
}
