/*
 * Shows one driving-ability card: it reads the real and selected level for its type from
 * ProfileDataManager, looks up the matching config through DataConfigDriver, and fills labels,
 * icons, star bars and the lock, cost or max-level state. The card has a front and a rear face.
 * The set-level button flips the card with a TweenRotation in two 90-degree half turns chained by
 * Invoke, and m_isPlayReturn ignores clicks until the second half ends. On the rear the player
 * steps a temporary level, and OK flips back and sends a set-default request if it changed. Server
 * replies arrive through registered events: a successful upgrade raises the level and plays a
 * timed chain of effects, and a successful set-default commits the temporary level.
 */
using UnityEngine;
using System.Collections;
using zenvodor.app.unit;

public class UIAbilityItem : Controller {
	public UILabel m_txtLv;
	public UILabel m_txt2Lv;
	public UILabel m_txtSelectLv;
	public UILabel m_txtIntro;
	public UILabel m_txtUnlockIntro;
	public UILabel m_txtCost;
	public UIButton m_btnSet;
	public UISprite m_spriteIcon;
	public UISprite m_sprite2Icon;
	public UIAbilityItemStar m_StarBar;
	public UIAbilityItemStar m_StarBar2;
	public GameObject m_objMaxLevel;
	public GameObject m_objCost;
	public GameObject m_objLock;
	public UIButton m_btnUp;
	
	public GameObject front;
	public GameObject rear;
	public GameObject m_tipSet;	
	public UISpriteAnimation m_setEff;
	public GameObject unlockEffect;
	
	private GameObject m_flyEff;
	private GameObject m_effLight;
	private GameObject m_effLvTxtLight;
	private bool m_isPlayReturn = false;
	private TweenRotation m_tw;
	
	/// <summary>
	/// Set by UIAbilityPage before Start runs; -1 marks an empty slot, and the drive type used for
	/// profile and server calls is this value minus one.
	/// </summary>
	public int m_type = 0;
	/// <summary>
	/// m_level is the real level and m_showLv mirrors it through the level property; m_selectLv is
	/// the confirmed selected level; m_tmpLv is the value being edited on the rear face.
	/// </summary>
	private uint m_level = 0;
	private uint m_selectLv = 0;
	private uint m_tmpLv = 0;
	private uint m_showLv = 0;
	private bool m_isLock = false;
	
	private int m_driveType = -1;
	
	/// <summary>
	/// Each prefix gets m_type appended to form an effect resource name, so each ability type loads
	/// its own effect.
	/// </summary>
	private string m_bigLightName = "jn_dgd_";
	private string m_littleLightName = "jn_xgd_";
	private string m_lvTxtLightName = "jn_djsg_";
	private string m_flyName = "jn_fxgq_";
	
	private DriverConfigInfo m_config;
	private DriverConfigInfo unlockConfig;
	
	/// <summary>
	/// Set when an upgrade lifts the level from 0, so the set animation and set button appear for
	/// the first time; cleared on enable and once the animation starts.
	/// </summary>
	private bool m_needShowSetEff;
	
	/// <summary>
	/// Copied from the config only in Start, so later config changes do not update it.
	/// </summary>
	private bool canSetLv = false;
	
	// Use this for initialization
	void Start () {
		// Both faces are activated first because GetComponentInChildren skips inactive objects,
		// and the tween may sit under either face.
		front.SetActive(true);
		rear.SetActive(true);
		m_tw = gameObject.GetComponentInChildren<TweenRotation>();
		
		GetLevel();
		showInfo();
		if (m_config != null)
		{
			canSetLv = m_config.CanSetLevel;
		}
		// The set button needs a level above 0 and a config that allows setting.
		m_btnSet.gameObject.SetActive(level != 0 && canSetLv);
		front.SetActive(true);
		rear.SetActive(false);
	}
 	
	void Awake() {
		m_setEff.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		// Handlers exist only while the card is enabled, so replies that arrive while it is hidden
		// are not handled.
		m_needShowSetEff = false;
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_DRIVE_RESULT, OnDriveResult);
		RegistEvent(GameEvent.EventUserOpt.USER_UPDATE_DRIVE_LV, OnHandleReceiveUserInfo);
	}
	
	void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_DRIVE_RESULT, OnDriveResult);
		UnRegistEvent(GameEvent.EventUserOpt.USER_UPDATE_DRIVE_LV, OnHandleReceiveUserInfo);
	}
	
	private void GetLevel()
    {
		// For example, m_type 3 gives drive type 2.
		m_driveType = m_type - 1;
		level = ProfileDataManager.Instance.GetDriveLevel((uint)m_driveType);
		m_tmpLv = m_selectLv = ProfileDataManager.Instance.GetSelectDriveLevel(m_driveType);
	}
	
	/// <summary>
	/// Both bars show the real level as stars and grey out those above the selected level; sprite
	/// names are the config icon plus a "-1" or "-2" suffix.
	/// </summary>
	private void InitStarBar() {
		if(m_StarBar != null && m_config != null)
        {
			m_StarBar.StartSpriteName = m_config.Icon + "-1";
			m_StarBar.EmptySpriteName = m_config.Icon + "-2";
			m_StarBar.SetLevel(m_showLv, m_selectLv);
		}

		if(m_StarBar2 != null && m_config != null)
        {
			m_StarBar2.StartSpriteName = m_config.Icon + "-1";
			m_StarBar2.EmptySpriteName = m_config.Icon + "-2";
			m_StarBar2.SetLevel(m_showLv, m_selectLv);
		}
	}
	
	/// <summary>
	/// Commits m_tmpLv to both m_selectLv and the profile field for this drive type, cut down to a
	/// byte; a drive type outside these five cases changes neither.
	/// </summary>
	private void SaveSetSelectLv()
    {
        switch ((DriveType)m_driveType)
        {
        case DriveType.DT_REPONSE:
            m_selectLv = ProfileDataManager.Instance.select_reaction_level = (byte)m_tmpLv;
            break;
        case DriveType.DT_CONTROL:
            m_selectLv = ProfileDataManager.Instance.select_control_level = (byte)m_tmpLv;
            break;
        case DriveType.DT_DRIFT:
            m_selectLv = ProfileDataManager.Instance.select_drift_level = (byte)m_tmpLv;
            break;
        case DriveType.DT_DOUBLE_INJECTION:
            m_selectLv = ProfileDataManager.Instance.select_injection_two_level = (byte)m_tmpLv;
            break;
        case DriveType.DT_EXTREME_INJECTION:
            m_selectLv = ProfileDataManager.Instance.select_injection_ultimate_level = (byte)m_tmpLv;
            break;
        }
	}
	
	/// <summary>
	/// Setting the level also resets m_showLv, which the labels and star bars display.
	/// </summary>
	private uint level
    {
		get { return m_level; }
		set {
			m_level = value;
			m_showLv = m_level;
		}
	}
	
	/// <summary>
	/// The config is found by type and current level; without one the method returns before any UI
	/// changes.
	/// </summary>
	public void showInfo()
    {
		m_config = DataConfigDriver.Singleton().GetConfigDriverWithType((uint)m_type,m_level);
		if (m_config == null)
        {
			return;
		}
		
		unlockConfig = DataConfigDriver.Singleton().GetConfigInfo(m_config.UnLockID);
		
		m_tmpLv = m_selectLv = ProfileDataManager.Instance.GetSelectDriveLevel(m_driveType);
		InitStarBar();
		
		m_txtLv.text = m_showLv + "级";
		m_txt2Lv.text = m_showLv + "级";
		m_txtSelectLv.text = m_selectLv + "级";
		
		m_txtIntro.text = m_config.Intro;
		m_txtCost.text = AwardTool.ChangeValue(m_config.UpgradeCost_Value);
		
		m_spriteIcon.spriteName = "icon"+m_config.Icon;
		m_sprite2Icon.spriteName = "icon"+m_config.Icon;

		// Without an unlock config, m_isLock keeps whatever value it already had.
		if (unlockConfig != null)
        {
			// Locked while the prerequisite ability's level is below the required level.
			m_isLock = ProfileDataManager.Instance.GetDriveLevel(unlockConfig.server_type) < unlockConfig.Level;
			m_txtUnlockIntro.text = unlockConfig.Name + "升级到" + unlockConfig.Level +"级\n开启";
		}
		
		m_txtIntro.SetIsGray(m_isLock);
		m_spriteIcon.SetIsGray(m_isLock);
		
		m_objLock.SetActive(m_isLock);
		if (m_isLock) {
			m_objCost.SetActive(false);
			m_objMaxLevel.SetActive(false);
		} else {
			// A NextID of 0 means no higher config, so the max-level marker replaces the cost.
			if (m_config.NextID == 0) {
				m_objCost.SetActive(false);
				m_objMaxLevel.SetActive(true);
			} else {
				m_objCost.SetActive(true);
				m_objMaxLevel.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Asks the server to upgrade from the current level; the answer comes back through
	/// OnDriveResult.
	/// </summary>
	public void OnUpButton()
	{
		if (m_isPlayReturn) {
			return;
		}
		
		DriveDataManager.Instance.ReqDriveLevel((uint)m_type, level);
	}

	public void OnClickButtonSetLv()
    {
		if (m_isPlayReturn) {
			return;
		}
		// The first half turns 0 to 90 degrees; OnMove90Finish swaps to the rear when the card is
		// edge-on and turns it on to 180. Each Invoke waits delay plus duration, 0 + 0.5 = 0.5
		// seconds.
		m_isPlayReturn = true;
		m_tipSet.SetActive(false);
		if (m_tw) {
			m_tw.enabled = true;
			m_tw.ResetToBeginning();
			m_tw.from = new Vector3(0, 0, 0);
			m_tw.to = new Vector3(0, 90, 0);
			m_tw.delay = 0.0f;
			m_tw.duration = 0.5f;
			m_tw.Play();
			Invoke("OnMove90Finish", m_tw.delay + m_tw.duration);
		}
	}
	
	public void OnClickButtonOK()
	{
		if (m_isPlayReturn) {
			return;
		}
			
		// Turns from 180 back to 90, then OnBack90Finish shows the front and turns it to 0; the
		// flip runs whether or not a request is sent.
		m_isPlayReturn = true;
		m_tw.enabled = true;
		m_tw.ResetToBeginning();
		m_tw.from = new Vector3(0,180,0);
		m_tw.to = new Vector3(0,90,0);
		m_tw.duration = 0.5f;
		m_tw.Play();
		Invoke("OnBack90Finish", m_tw.delay + m_tw.duration);
		
		// An unchanged temporary level needs no request.
		if(m_tmpLv == m_selectLv)
		{
			return;
		}
		
		// m_selectLv is not changed here; SaveSetSelectLv changes it only after a successful
		// reply.
		zenvodor.protocol.c2ss.ReqDriveLevel req = new zenvodor.protocol.c2ss.ReqDriveLevel();
		req.opt_type = zenvodor.app.unit.DriveLevelOptType.DLOT_SET_DEFAULT;
		req.drive_type = (zenvodor.app.unit.DriveType)m_driveType;
		req.level = (byte)m_tmpLv;
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_DRIVE_LEVEL, req);
	}
	
	public void OnClickButtonPlusLevel()
    {
		int lv = (int)m_tmpLv+1;
		
		// The temporary level cannot exceed the real level: with m_level 4 and m_tmpLv 4, lv 5 is
		// rejected.
		if(lv > m_level)
		{
			return;
		}
		
		SetSelectLv(lv);
	}
	
	public void OnClickButtonMinusLevel()
    {
		int lv = (int)m_tmpLv-1;
		
		// Stops at 0, so the uint cast in SetSelectLv never receives a negative value.
		if(lv < 0)
		{
			return;
		}
		
		SetSelectLv(lv);
	}
	
	/// <summary>
	/// Changes only the rear-face preview; nothing is saved until OK gets a successful reply.
	/// </summary>
	private void SetSelectLv(int lv)
	{
		m_tmpLv = (uint)lv;
		
		m_txtSelectLv.text = lv+ "级";
		m_StarBar.SetLevel(m_showLv, m_tmpLv);
		m_StarBar2.SetLevel(m_showLv, m_tmpLv);
	}

	private void OnMove90Finish()
    {
		ShowRear();
		m_tw.enabled = true;
		m_tw.ResetToBeginning();
		m_tw.from = new Vector3(0,90,0);
		m_tw.to = new Vector3(0,180,0);
		m_tw.delay = 0f;
		m_tw.duration = 0.5f;
		m_tw.Play();
		Invoke("OnMove180Finish", m_tw.delay + m_tw.duration);
	}
	
	/// <summary>
	/// Ends both flip directions and makes the buttons respond again.
	/// </summary>
	private void OnMove180Finish()
	{
		m_isPlayReturn = false;
	}
	
	private void OnBack90Finish()
    {
		ShowFront();
		m_tw.enabled = true;
		m_tw.ResetToBeginning();
		m_tw.from = new Vector3(0,90,0);
		m_tw.to = new Vector3(0,0,0);
		m_tw.delay = 0f;
		m_tw.duration = 0.5f;
		m_tw.Play();
		Invoke("OnMove180Finish", m_tw.delay + m_tw.duration);
	}
	
	private void ShowRear()
    {
		front.SetActive(false);
		rear.SetActive(true);
	}
	
	private void ShowFront()
    {
		front.SetActive(true);
		rear.SetActive(false);
	}
	
	object OnDriveResult(object pSender)
    {
		zenvodor.protocol.ss2c.RepDriveResult repData = pSender as zenvodor.protocol.ss2c.RepDriveResult;
		if (repData != null) {
			
			// Every card receives every reply, so replies for other drive types are ignored.
			if ((int)repData.drive_type != (int)m_driveType)
            {
				return null;
			}
			
			switch (repData.opt_type)
            {
                case zenvodor.app.unit.DriveLevelOptType.DLOT_SET_DEFAULT:
                    if (repData.result == zenvodor.app.unit.DriveResultType.DRT_SUCCESS)
                    {
                        SaveSetSelectLv();
                    }
				break;
                case zenvodor.app.unit.DriveLevelOptType.DLOT_UPGRADE:
                    if ((uint)(int)repData.drive_type == m_driveType && repData.result == zenvodor.app.unit.DriveResultType.DRT_SUCCESS)
                    {
                        // A card going from level 0 to 1 plays the set animation and only shows
                        // the tip after it.
                        if (level == 0)
                        {
                            m_needShowSetEff = true;
                        }
                        level = repData.level;
                        SkillUpSucceed();
                    }
                    else
                    {
                    }
				break;
			}
		}
		return null;
	}
	
	/// <summary>
	/// OpenLock must run before showInfo, because it compares the new level against the old
	/// m_isLock that showInfo recomputes.
	/// </summary>
	private object OnHandleReceiveUserInfo(object pSender) {	
		OpenLock();
		showInfo();
		return null;
	}

	private void SkillUpSucceed()
    {
		SoundManager.Singleton().m_SoundEffect.Play(SoundID.SKILL_UP_SUCCEED);
		
		ShowLightPointEff();
		
		// For a first unlock, ShowSetButton shows the tip after the set animation, so it is not
		// shown here.
		if (m_needShowSetEff)
        {
			return;
		}
		ShowSetTip();
	}
	
	private void ShowLightPointEff()
    {
		float lightDuration = 2.0f;
		// Even levels use the little-light prefix and odd levels the big one; for example, level 3
		// of type 2 loads the big-light prefix followed by 2.
		string lightName = (m_level%2==0)?m_littleLightName:m_bigLightName;
		lightName += m_type;
		
		Vector3 tmpStarPos = m_StarBar.GetSpriteByLv(m_level).transform.position;
		
		m_effLight = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(lightName)) as GameObject;
		m_effLight.AddComponent("EffectAutoDestroy");
		m_effLight.GetComponent<EffectAutoDestroy>().TimeOut = lightDuration;
		GameObjectTool.AttachToFatherWithRestore(m_effLight, gameObject);
		NGUITools.SetLayer(m_effLight, gameObject.layer);
		
		// Placed on the star for the new level while keeping the effect's own z depth.
		m_effLight.transform.position = new Vector3(tmpStarPos.x, tmpStarPos.y, m_effLight.transform.position.z);
		
		// Chain timing: star light at 0 s, flying light at 0.2 s, level-text light at 0.7 s, set
		// animation at 1.2 s.
		Invoke("ShowFlyLightEff", 0.2f);
	}
	
	private void ShowFlyLightEff()
    {
		float flyDuration = 0.5f;
		string flyName = m_flyName + m_type;
		
		Vector3 tmpStarPos = m_StarBar.GetSpriteByLv(m_level).transform.position;
		
		m_flyEff = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(flyName)) as GameObject;
		m_flyEff.AddComponent("EffectAutoDestroy");
		m_flyEff.GetComponent<EffectAutoDestroy>().TimeOut = flyDuration;
		GameObjectTool.AttachToFatherWithRestore(m_flyEff, gameObject);
		NGUITools.SetLayer(m_flyEff, gameObject.layer);
		
		m_flyEff.transform.position = new Vector3(tmpStarPos.x, tmpStarPos.y, m_effLight.transform.position.z);
		
		
		Hashtable args = new Hashtable();
		Vector3 target = m_txtLv.transform.position;
		args.Add("position", new Vector3(target.x, target.y, m_flyEff.transform.position.z));
		// The move takes 0.5 - 0.2 = 0.3 seconds, so the effect reaches the level label before it
		// is destroyed at 0.5 seconds.
		args.Add("time", flyDuration-0.2f);
		args.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(m_flyEff, args);
		
		Invoke("ShowLvTxtEff", flyDuration);
	}
	
	private void ShowLvTxtEff()
    {
		float lvTxtDuration = 2.0f;
		string lvTxtName = m_lvTxtLightName + m_type;
		
		m_effLvTxtLight = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(lvTxtName)) as GameObject;
		m_effLvTxtLight.AddComponent("EffectAutoDestroy");
		m_effLvTxtLight.GetComponent<EffectAutoDestroy>().TimeOut = lvTxtDuration;
		GameObjectTool.AttachToFatherWithRestore(m_effLvTxtLight, gameObject);
		NGUITools.SetLayer(m_effLvTxtLight, gameObject.layer);
		
		Vector3 target = m_txtLv.transform.position;
		
		m_effLvTxtLight.transform.position = new Vector3(target.x, target.y, m_effLvTxtLight.transform.position.z);
		

		Invoke("ShowSetEff", 0.5f);
	}

    private void ShowSetEff()
    {
        // Runs only once per first unlock: the flag is cleared before playing, and ShowSetButton
        // runs when the sprite animation finishes.
        if (!canSetLv)
        {
            return;
        }
		if (!m_needShowSetEff) {
			return;
		}
		m_needShowSetEff = false;
		if (m_setEff != null)
        {
			m_setEff.namePrefix = "set_";
			m_setEff.framesPerSecond = 12;
			m_setEff.loop = false;
			m_setEff.GetComponent<UISprite>().MakePixelPerfect();
			m_setEff.gameObject.SetActive(true);
			m_setEff.OnPlayFinished = ShowSetButton;
		}
	}
	
	private void ShowSetButton()
    {
		m_setEff.gameObject.SetActive(false);
		m_btnSet.gameObject.SetActive(true);
		ShowSetTip();
	}
	
	private void ShowSetTip()
    {
        if (!canSetLv)
        {
            return;
        }
        m_tipSet.SetActive(true);
		// Resetting the alpha tween replays the tip's fade each time it is shown.
		var twAlpha = m_tipSet.GetComponent<TweenAlpha_Extern>();
		twAlpha.enabled = true;
		twAlpha.ResetToBeginning();
	}
	
	private void PlayBtnClickEff()
    {
	}
	
	private void RemoveBtnClickEff()
    {
	}
	
	public void OpenLock()
    {
		if (unlockConfig == null)
        {
			return;
		}
		
		// Assumes the card's parent is a UIAbilityPage and its great-grandparent is the
		// UIProfileDrivingAbility, so only cards on the current page play the unlock effect.
		UIAbilityPage parentPage = transform.parent.GetComponent<UIAbilityPage>();	
		UIProfileDrivingAbility parentAbilty = transform.parent.parent.parent.GetComponent<UIProfileDrivingAbility>();
		if (parentAbilty.m_curPage != parentPage.m_page) {
			return;
		}
		
		bool isUnLock = ProfileDataManager.Instance.GetDriveLevel(unlockConfig.server_type) >= unlockConfig.Level;
		// Plays only on the change from locked to unlocked; showInfo then runs after the effect's
		// duration.
		if (isUnLock && m_isLock) {
			EffectHelper.play(this.unlockEffect);
			var duration = EffectHelper.getDuration(this.unlockEffect);
			Invoke("showInfo", duration);
		}
	}
}
