/*
 * Detail window for one achievement main type. ShowUI takes the type as a boxed uint, loads every
 * stage config for that type and the player's data, using a stage-zero placeholder when there is
 * no data. Rows are shown up to and including the first stage where the data reports IsActioning,
 * and the later stages are hidden. Change messages for this type reload the data and recompute
 * visibility only.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHonor : UIBase
{
    private uint m_type;
    public UIGrid m_grid;
    public UIAchievementItem m_itemPrefab;
    public UILabel m_txt_title;
    private DataAchievementInfo m_info;

    private List<AchievementConfigInfo> m_list = new List<AchievementConfigInfo>();
    private Dictionary<int, UIAchievementItem> m_item2Dic = new Dictionary<int, UIAchievementItem>();

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        //注册成就改变事件
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="pSender"></param>
    public override void ShowUI(object pSender)
    {
        // An unboxing cast: a sender that is not a boxed uint throws InvalidCastException.
        m_type = (uint)pSender;
        m_list = DataConfigAchievement.Singleton().GetMainTypeList(m_type);
        m_info = AchievementDataManager.Singleton().GetAchievementInfo(m_type);
        // The title comes from the first stage, so the list must not be empty.
        m_txt_title.text = m_list[0].Title;
        //如果自己还没有这个成就
        if(m_info == null)
        {
            zenvodor.protocol.ss2c.BinAchievementData2C data = new zenvodor.protocol.ss2c.BinAchievementData2C();
            data.type = (byte)m_type;
            data.achievement_stage = 0;
            data.drawAwardFlag = 0;
            data.progress_count = 0;
            m_info = new DataAchievementInfo(data);
        }

        ShowList();
    }
    /// <summary>
    /// 显示成就列表
    /// </summary>
    private void ShowList()
    {
       UIAchievementItem item;
       bool showItem = true;
       for (int i = 0; i < m_list.Count; i++ )
       {
           if (!m_item2Dic.TryGetValue(i, out item))
           {
               //复制预制创建Item
               item = CreateItem();
           }
           item.name = "item" + i;
           // The single m_info object is pointed at each stage's config in turn, so show and
           // IsActioning judge that stage. Example: with stages 0–3 and IsActioning true at stage
           // 1, stages 0 and 1 are shown and stages 2 and 3 are hidden.
           m_info.Config = m_list[i];
           item.show(m_info, m_list[i]);
           m_item2Dic[i] = item;
           // Visibility is set before the IsActioning test, so the active stage itself stays
           // visible.
           item.gameObject.SetActive(showItem);
           if (m_info.IsActioning())
           {
               showItem = false;
           }
       }
        m_grid.Reposition();
    }

    /// <summary>
    /// 根据是否激活显示
    /// </summary>
    private void updateListShow()
    {
        // Rows are not passed to show() again here, so their contents keep what ShowList gave
        // them; only their visibility changes.
        UIAchievementItem item;
        bool showItem = true;
        for (int i = 0; i < m_list.Count; i++)
        {
            if (!m_item2Dic.TryGetValue(i, out item))
            {
                //复制预制创建Item
                item = CreateItem();
            }
            item.gameObject.SetActive(showItem);
            m_info.Config = m_list[i];
            if (m_info.IsActioning())
            {
                showItem = false;
            }
        }
        m_grid.Reposition();
    }
    /// <summary>
    /// 创建单个Item
    /// </summary>
    /// <returns></returns>
    //创建预制物体
    private UIAchievementItem CreateItem()
    {
        UIAchievementItem item = (UIAchievementItem)Object.Instantiate(m_itemPrefab);
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_grid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_grid.gameObject.layer);

        return item;
    }

    /// <summary>
    /// 点击退出
    /// </summary>
    public void OnClickExit()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIHonor");
    }

    /// <summary>
    /// 收到成就改变事件
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnAchievementChange(object pSender)
    {
        zenvodor.protocol.ss2c.RepAchievementChange repAchievementinfo = pSender as zenvodor.protocol.ss2c.RepAchievementChange;
        if (repAchievementinfo != null)
        {
            // Changes for other achievement types are ignored.
            if (repAchievementinfo.type == m_type)
            {
                m_info = AchievementDataManager.Singleton().GetAchievementInfo(m_type);
                updateListShow();
            }
        }
        return null;
    }

}
