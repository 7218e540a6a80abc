/*
 * Fills the profile summary panel. Start reads the user info once to set the rank score, win rate,
 * title, portrait, cup count, prestige and motto. OnEnable builds or reuses one honor item per
 * achievement type and listens for the motto reply. OnDisable hides the items and stops listening.
 * Items are cached in m_itemDic by index and reused on later enables instead of being recreated.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIProfilePot : Controller
{
    public UILabel RankLabel; // 当前排名
   public UILabel HadPotNumLabel; // 当前奖杯数量
   public UILabel HadPriceLabel; // 声望值

    public UILabel m_txtPVPScore;       // 排位分
    public UILabel m_txtWinRate;       // 胜率
    public UILabel m_txtTitle;         // 称号
    public UITexture m_titleIcon;      //称号图标
    public UILabel  m_signLabel;       //座右铭
    public UITexture m_playerIcon;      // 玩家头像
    public GameObject m_myGrid;         // 表格
    public UIHonorItem m_itemPrefab;    //表格项
    private int num;
    private DataUserInfo user_info;
    private Dictionary<int, UIHonorItem> m_itemDic = new Dictionary<int, UIHonorItem>();

	// Use this for initialization
	void Start () 
    {

        user_info = DataUserManager.Singleton().GetUserInfo();
        // The title entry is chosen from the player's pvp_score.
        TitleConfigInfo titleInfo = DataConfigTitle.Singleton().GetInfoByValue(user_info.pvp_score);

        HadPriceLabel.text = AwardTool.ChangeValue(user_info.morale);
        m_txtPVPScore.text = user_info.pvp_score.ToString();
        // Example: 7 wins in 20 races gives 0.35 * 100 = 35, shown as "35%". The uint cast
        // truncates, so 1 win in 200 gives 0 and is shown as no wins. A zero total skips the
        // division.
        uint winRate = user_info.pvp_total_times == 0 ? 0u : (uint)((float)user_info.pvp_win_times / (float)user_info.pvp_total_times * 100.0f);
        m_txtWinRate.text = winRate == 0 ? "未有胜场" : winRate.ToString() + "%";
        m_playerIcon.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(user_info.pic_id);
        m_txtTitle.text = titleInfo.name;  
        m_titleIcon.mainTexture = ResourcesManager.Singleton().LoadIconTitleTexture(titleInfo.icon);

        HadPotNumLabel.text = user_info.cup.ToString();

        m_titleIcon.MakePixelPerfect();

        // An empty motto falls back to the localized SIGN_1 text.
        m_signLabel.text = user_info.sign_name != string.Empty ? user_info.sign_name : Localization.Get("SIGN_1");
	}


    void OnEnable()
    {
        ShowPotList();
        // This is the same reply event UISignSetting handles, and that handler stores the new
        // motto in the user info.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT, OnResultInfo);
    }
    
    void OnDisable()
    {
        HideList();
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT, OnResultInfo);
    }

    object OnResultInfo(object pSender)
    {
        // The reply object is ignored. After 0.2 s, ShowNewSign reads the motto from the stored
        // user info, and Invoke finds it by its string name.
        Invoke("ShowNewSign", 0.2f);
        return null;    
    }

    void ShowNewSign()
    {
        m_signLabel.text = DataUserManager.Singleton().GetUserInfo().sign_name;
    }

    private void ShowPotList()
    {
        // This local hides the num field, and the list length is the number of configured
        // achievement types.
        int num = DataConfigAchievement.Singleton().m_typeList.Count;
        CreateList(num);
    }

    private void CreateList(int num)
    {
        // With zero types the method returns before the grid reposition.
        if(num == 0)
        {
            return;
        }
        
        

        UIHonorItem honorItem;
        for (int i = 0; i < num; ++i)
        {
            // Only indexes without a cached item get a new instance. If the type list shrinks, the
            // extra cached items stay inactive from HideList.
            if (!m_itemDic.TryGetValue(i, out honorItem))
            {
                honorItem = CreateItem();
            }

            honorItem.gameObject.SetActive(true);
            honorItem.name = "honor" + i;

            honorItem.m_type = DataConfigAchievement.Singleton().m_typeList[i];
            DataAchievementInfo datainfo = AchievementDataManager.Singleton().GetAchievementInfo(honorItem.m_type);
            // A type with no achievement record is shown at stage 0.
            int stage = datainfo != null ? datainfo.Elem.achievement_stage : 0;
            honorItem.ShowInfo(stage);
            m_itemDic[i] = honorItem;
        }
        
        // Runs after all items are active so the grid lays them out together.
        m_myGrid.GetComponent<UIGrid>().Reposition();
    }

    private void HideList()
    {
        if (m_itemDic == null)
        {
            return;
        }
        // Only deactivates the items; they stay in m_itemDic for CreateList to reuse.
        foreach (UIHonorItem i in m_itemDic.Values)
        {
            if (i != null)
                i.gameObject.SetActive(false);
        }
    }

    private UIHonorItem CreateItem()
    {
        UIHonorItem item = (UIHonorItem)GameObject.Instantiate(m_itemPrefab);
        // The clone is parented under the grid and given the grid's layer so it matches the other
        // grid children.
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_myGrid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_myGrid.gameObject.layer);
        return item;
    }

    public void ClickSignBtn()
    {
        LogManager.Log("sign btn clicked!");
        // Finds the enclosing UIBase by type name and opens UISignSetting only when that UI lists
        // it as a child UI.
        UIBase uiBase = OtherTool.GetComponentInParent("UIBase", base.transform) as UIBase;
        if (uiBase != null && uiBase.m_Property.GetIsContainsChildUI("UISignSetting"))
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UISignSetting");
        }
    }

}
