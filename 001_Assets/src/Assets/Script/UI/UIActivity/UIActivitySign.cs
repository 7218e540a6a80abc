/*
 * Runs the daily sign-in panel. Each grid child is one day's reward, marked done once the player's
 * entered-day count passes its index. While signing is open, a highlight sits on the next unsigned
 * day. The button sends a sign request when online_awards is 1. A redraw waits for both the
 * server's sign reply and the day-count change, in either order. A successful sign also flies a
 * gold or diamond effect from that day to the matching icon on the main interface, which then
 * plays its scale effect.
 */
using UnityEngine;
using System.Collections;

public class UIActivitySign : UIActivityBase {
	public UIButton m_btnSign;
    public UIGrid m_grid;
    public GameObject m_ItemEffect;
	
	
    /// <summary>
    /// Cached by ShowInfo and read later by ShowRewardEffect.
    /// </summary>
    private DataUserInfo user_info;

    private bool signResult = false;
    private bool userChange = false;

    /// <summary>
    /// Looked up in Start. While it is null, PlayGainAwardEff shows nothing.
    /// </summary>
    UIMainInterface uiMain = null;

    /// <summary>
    /// Index of the first unfinished day, or -1 when every day is finished. With 7 days and a count
    /// of 3 it is 3; with a count of 7 it is -1.
    /// </summary>
    int mLastRewardPos = 0;

	#region init

	// Use this for initialization
	void Awake()
    {
        act_id = (uint)ChildActivityType.kType_Sign;
        Init();
	}

    // Used this for initialization
    void Start()
    {
        uiMain = (UIMainInterface)UIManager.Singleton().GetCurrentUIWithName("UIMainInterface");
        ShowInfo();
    }
	
	void OnEnable(){
        RegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO,OnHandleOnlineAwardsInfo);
        RegistEvent((int)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (int)(eChangeCharInfoAttrIdx.SC_CHARINFO_LASTENTERDAYCOUNT), OnUserChange);
    }
	void OnDisable(){
        UnRegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, OnHandleOnlineAwardsInfo);
        UnRegistEvent((int)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (int)(eChangeCharInfoAttrIdx.SC_CHARINFO_LASTENTERDAYCOUNT), OnUserChange);
    }

    void ShowInfo()
    {
        user_info = DataUserManager.Singleton().GetUserInfo();

        string m_str = string.Empty;
        // Only the value 1 means signing is open today. The labels here are literal strings, not
        // localized keys.
        if (user_info.online_awards == 1)
        {
            m_str = "签到";
            m_btnSign.GetComponent<UISprite>().SetIsGray(false);
        }
        else
        {
            m_str = "今日已签到";
            m_btnSign.GetComponent<UISprite>().SetIsGray(true);
        }

        m_btnSign.GetComponentInChildren<UILabel>().text = m_str;

        ShowSignList();

        // The highlight shows only when signing is open and an unfinished day remains.
        if (user_info.online_awards == 1 && mLastRewardPos != -1)
        {//今日可签到
            Transform award = m_grid.transform.GetChild(mLastRewardPos);
            if (award != null)
            {
                m_ItemEffect.SetActive(true);
                m_ItemEffect.transform.position = award.position;
            }
            else
            {
                m_ItemEffect.SetActive(false);
            }
        }
        else
        {
            m_ItemEffect.SetActive(false);
        }
    }


    void ShowSignList()
    {
        int num = m_grid.transform.childCount;
        // Reset on each call so it reflects only the current count.
        mLastRewardPos = 0;
        for (int i = 0; i < num; i++)
        {
            Transform tran = m_grid.transform.GetChild(i);
            if (tran == null) continue;
            tran.name = "award_" + i;
            UIActivitySignAward award = tran.GetComponent<UIActivitySignAward>();
            if (award != null)
            {
                // Day i is finished when the entered-day count exceeds i. Config ids are 1-based,
                // so day i uses config i + 1.
                int now_login_count = (int)(user_info.last_enter_day_count);
                bool bo = now_login_count > i;
                LoginRewardConfigInfo config = DataConfigLoginReward.Singleton().GetInfo((uint)(i + 1));
                award.ShowInfo(config);
                award.Finished(bo);
                if (bo)
                {
                    // Finished days form a prefix, so this ends one past the last finished day.
                    mLastRewardPos = i + 1;
                }
            }
        }
        // All days are finished, so there is nothing to highlight.
        if (mLastRewardPos == num)
        {
            mLastRewardPos = -1;
        }
        m_grid.Reposition();
    }
    #endregion
    #region GetSignReward
    void RefreshInfo()
    {
        // Both flags must be set: whichever event comes second triggers the redraw. Both flags are
        // then cleared for the next sign.
        if (signResult && userChange)
        {
            signResult = false;
            userChange = false;
            ShowInfo();
        }
    }
	#endregion 
	#region btn clicked
	public void OnClickSign(){
        // The local user_info here hides the cached field.
        if (!CheckActivity()) return;
        DataUserInfo user_info = DataUserManager.Singleton().GetUserInfo();
        //check
        if (user_info.online_awards == 1)
        {
            //玩家签到
            ActivityDataManager.Instance.ReqOnlineReceiveAwards();
        }

	}

    object OnHandleOnlineAwardsInfo(object pSender)
    {
        // The payload must be RepOnlineAwardsData; any other type makes the cast throw.
        zenvodor.protocol.ss2c.RepOnlineAwardsData online_awards_info = (zenvodor.protocol.ss2c.RepOnlineAwardsData)pSender;
        if (online_awards_info != null)
        {
            // Only replies that receive a sign-in award are handled.
            if (online_awards_info.info.online_type == zenvodor.app.award.OnlineType.ONLINE_SIGN
                && online_awards_info.info.op_type == zenvodor.app.award.OpOnlineAwardsType.OP_RECV_AWARDS)
            {
                LogManager.Log("签到成功");
                signResult = true;
                DataUserManager dum = DataUserManager.Singleton();
                // Clears the sign flag locally, so the next ShowInfo shows today as signed.
                dum.GetUserInfo().online_awards = 0;
                RefreshInfo();
                ShowRewardEffect();
            }
        }
        return null;
    }

    object OnUserChange(object pSender)
    {
        userChange = true;
        RefreshInfo();
        return null;
    }

    private void ShowRewardEffect()
    {
        // Plays on the day just signed, which is child count − 1, clamped to 0. For example, a
        // count of 4 uses child 3. No effect plays unless the grid has more children than the
        // count.
        int now_login_count = (int)(user_info.last_enter_day_count);//已领取次数
        if (m_grid.transform.childCount > now_login_count)
        {
            Transform tran = m_grid.transform.GetChild(Mathf.Max(0, now_login_count - 1));
            if (tran == null) return;
            UIActivitySignAward award = tran.GetComponent<UIActivitySignAward>();
            if (award == null) return;
            PlayGainAwardEff(award.gameObject, award.m_config);
        }
    }

    private void PlayGainAwardEff(GameObject award, LoginRewardConfigInfo config)
    {
        if (uiMain == null || award == null || config == null) return;
        // Only diamond and gold rewards get the flying effect.
        if (config.TypeArray != (int)RewardElemType.RT_DIAMOND && config.TypeArray != (int)RewardElemType.RT_GOLD) return;
        // The same 0.3 s is the effect's lifetime, the tween time and the Invoke delay, so the
        // icon's scale plays as the effect arrives.
        float time = 0.3f;
        Vector3 start_pos = award.transform.position;
        GameObject eff = UnityEngine.Object.Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(EffectID.GAIN_GOLD)) as GameObject;
        eff.AddComponent("EffectAutoDestroy");
        eff.GetComponent<EffectAutoDestroy>().TimeOut = time;
        GameObjectTool.AttachToFatherWithRestore(eff, this.gameObject);
        NGUITools.SetLayer(eff, this.gameObject.layer);
        eff.transform.position = start_pos;

        Hashtable nTou = new Hashtable();
        nTou.Add("time", time);
        nTou.Add("easeType", iTween.EaseType.easeOutSine);

        // The target icon's position goes through the UI camera to screen space, then into this
        // panel's camera's world space, so the effect can fly across cameras.
        Camera ui_cam = NGUITools.FindCameraForLayer(uiMain.gameObject.layer);
        Vector3 screen_pos = new Vector3();
        if (config.TypeArray == (uint)RewardElemType.RT_DIAMOND)
        {
            screen_pos = ui_cam.WorldToScreenPoint(uiMain.titlePanel.m_diamondIcon.transform.position);
        }
        else if (config.TypeArray == (uint)RewardElemType.RT_GOLD)
        {
            screen_pos = ui_cam.WorldToScreenPoint(uiMain.titlePanel.m_goldIcon.transform.position);
        }

        Camera game_cam = NGUITools.FindCameraForLayer(this.gameObject.layer);//场景摄像机
        Vector3 world_pos = game_cam.ScreenToWorldPoint(screen_pos);
        if (config.TypeArray == (uint)RewardElemType.RT_DIAMOND)
        {
            // The effect keeps its own z, so only x and y move.
            nTou.Add("position", new Vector3(world_pos.x, world_pos.y, eff.transform.position.z));
            iTween.MoveTo(eff, nTou);
            // Invoke calls by method name, so renaming PlayDiamondEff or PlayGoldEff breaks this
            // without a compile error.
            Invoke("PlayDiamondEff", time);
        }
        else if (config.TypeArray == (uint)RewardElemType.RT_GOLD)
        {
            nTou.Add("position", new Vector3(world_pos.x, world_pos.y, eff.transform.position.z));
            iTween.MoveTo(eff, nTou);
            Invoke("PlayGoldEff", time);
        }
    }

    void PlayGoldEff()
    {
        uiMain.titlePanel.PlayGoldScale(false);
    }

    void PlayDiamondEff()
    {
        uiMain.titlePanel.PlayDiamondScale();
    }

	#endregion
}
