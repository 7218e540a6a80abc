/*
 * Builds the achievement list on the profile page, with one row per achievement main type. On
 * enable it clears the new-achievement list, subscribes to achievement-change messages, collects
 * the grid's existing children for reuse and runs showList. showList filters and sorts the data,
 * CreateList binds rows to types in m_itemDic, and resetSort renames rows so the grid's alphabetic
 * sort groups them. A progress-achieved message plays a coin flight to the title bar's gold icon,
 * then either flies a finished row off screen or re-sorts at once. OnDisable clears the lookup
 * data, so the next enable rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIProfileAchievement : Controller
{

    public UIScrollView ScrollView;
    public UIGrid m_grid;
    public UIAchievementItem ItemPrefab;
    /// <summary>
    /// The entries shown in the list, at most one per MainType, in sorted order after showList.
    /// </summary>
    private List<DataAchievementInfo> m_ShowList = new List<DataAchievementInfo>();
    /// <summary>
    /// Keyed by MainType so that config rows repeating a main type are skipped, and cleared on
    /// disable so showList starts empty each time.
    /// </summary>
    private Dictionary<uint, DataAchievementInfo> m_InfoDic = new Dictionary<uint, DataAchievementInfo>();
    /// <summary>
    /// Maps a MainType to its row widget; OnAchievementChange and resetSort look rows up through
    /// it.
    /// </summary>
    private Dictionary<uint, UIAchievementItem> m_itemDic = new Dictionary<uint, UIAchievementItem>();
    /// <summary>
    /// Maps a grid child's index to an existing row, filled in OnEnable so CreateList reuses rows
    /// instead of instantiating them.
    /// </summary>
    private Dictionary<int, UIAchievementItem> m_item2Dic = new Dictionary<int, UIAchievementItem>();
    private List<AchievementConfigInfo> m_configList = new List<AchievementConfigInfo>();
    private int num = 0;
    private TitlePanelControl titlePanel;

    void Start()
    {
        // Expects a UIProfile two levels up; its title panel supplies the gold icon position and
        // the gold scale effect.
        titlePanel = transform.parent.parent.gameObject.GetComponent<UIProfile>().m_TitlePanelControl;
    }

    void Awake()
    {
        m_configList = DataConfigAchievement.Singleton().m_InfoList;
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        //先注册奖励推送事件
        AchievementDataManager.Singleton().clearNewList();
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);

        // i holds the child count and j walks the indices 0 to count-1.
        for (int i = m_grid.GetChildList().size, j = 0; j < i; j++)
        {
            m_item2Dic[j] = m_grid.GetChild(j).GetComponent<UIAchievementItem>();
        }
        showList();

    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnAchievementChange);
        m_InfoDic.Clear();
        m_ShowList.Clear();
    }

    //显示荣誉成就interface
    private void showList()
    {
        for (int i = 0; i < m_configList.Count; i++)
        {
            AchievementConfigInfo config = m_configList[i];
            DataAchievementInfo info;
            // The config list can hold several entries with the same MainType; only the first one
            // adds a row.
            if(m_InfoDic.TryGetValue(config.MainType, out info))
            {
                continue;
            }
            info = AchievementDataManager.Singleton().GetAchievementInfo(config.MainType);
            //没有该成就
            if(info == null)
            {
                // An achievement the player has no data for gets a stage-zero placeholder, so it
                // is still listed.
                zenvodor.protocol.ss2c.BinAchievementData2C data = new zenvodor.protocol.ss2c.BinAchievementData2C();
                data.type = (byte)config.MainType;
                data.achievement_stage = 0;
                data.drawAwardFlag = 0;
                data.progress_count = 0;
                info = new DataAchievementInfo(data);
                m_ShowList.Add(info);
                m_InfoDic[config.MainType] = info;
            }
            else//有该成就
            {
                //小于则显示
                if(info.Elem.drawAwardFlag <= config.Progress)
                {
                    m_ShowList.Add(info);
                    m_InfoDic[config.MainType] = info;
                }
            }
        }

        //对数据进行排序
        num = m_ShowList.Count;
        // Sorting happens before CreateList, so row index i is bound to the i-th sorted entry.
        m_ShowList.Sort(new AchievementDataSort());

        CreateList(num);

    }

    //收到荣誉达成通知
    private object OnAchievementChange(object pSender)
    {
        AchievementDataManager.Singleton().clearNewList();
        zenvodor.protocol.ss2c.RepAchievementChange info = pSender as zenvodor.protocol.ss2c.RepAchievementChange;
        if(info != null)
        {
            // Only progress-achieved events are handled; other change events are ignored.
            if(info.updata_event == (byte)eAchievementChange_Event.Progress_Achieve)
            {
                uint type = info.type;
                AchievementConfigInfo config = DataConfigAchievement.Singleton().GetAchievementConfigInfo(type, info.praise_stage);
                if (config != null)
                {
                    //播放奖励缩小
                    PlayGainAwardEff(m_itemDic[type]);

                    DataAchievementInfo data = AchievementDataManager.Singleton().GetAchievementInfo(type);
                    //如果已经完成
                    if(data != null)
                    {
                        // A finished achievement first flies off screen, and PlayFlyOutScreen
                        // schedules resetSort; an unfinished one is re-sorted right away.
                        if (data.IsFinished())
                        {   //播放飞出屏幕
                            PlayFlyOutScreen(m_itemDic[type]);
                        }
                        else//重新排序
                        {
                            resetSort();
                        }
                    }
                }
     
            }
        }
       
 
        return null;
    }

    //创建列表
    private void CreateList(int num)
    {
        // With no entries, no rows are bound and resetSort is not run.
        if (num == 0)
        {
            return;
        }
        UIAchievementItem item;
        for (int i = 0; i < num; i++)
        {
            DataAchievementInfo data = m_ShowList[i];
            // An existing grid child at this index is reused; otherwise a new row is instantiated
            // under the grid.
            if (!m_item2Dic.TryGetValue(i, out item))
            {
                //创建item
                item = CreateItem();
            }
            item.name = "item" + i;
            m_itemDic[data.MainType] = item;
        }
        m_grid.Reposition();
        ScrollView.ResetPosition();
        // Reposition and ResetPosition lay out the new rows first, then resetSort renames them and
        // lays them out again in group order.
        resetSort();
    }

    //重新排序
    private void resetSort()
    {
        // Each row is named by group and by a counter within that group: "a" for rewards ready to
        // claim, "b" for ones in progress and "c" for finished ones. The alphabetic grid sort then
        // lists the groups in that order. Example: rows that are claimable, finished and in
        // progress get the names a0, c0 and b0, and the grid shows them as a0, b0, c0.
        uint aIndex = 0;
        uint bIndex = 0;
        uint cIndex = 0;
        DataAchievementInfo data;
        UIAchievementItem item;
        for (int i = 0; i < m_ShowList.Count; i++)
        {
            data = m_ShowList[i];
            item = m_itemDic[data.MainType];
            if(item)
            {
                // Setting x back to 0 brings back a row that PlayFlyOutScreen moved sideways.
                item.transform.localPosition = new Vector3(0, item.transform.localPosition.y, item.transform.localPosition.z);
                if (data.IsFinished())
                {
                    item.name = "c" + cIndex;
                    cIndex++;
                }
                else if (data.IsCanDraw())
                {
                    item.name = "a" + aIndex;
                    aIndex++;
                }
                else
                {
                    item.name = "b" + bIndex;
                    bIndex++;
                }
            }
           
        }
        m_grid.repositionNow = true;
        m_grid.sorting = UIGrid.Sorting.Alphabetic;
        m_grid.Reposition();
    }

    //创建单个item
    //创建预制物体
    private UIAchievementItem CreateItem()
    {
        UIAchievementItem item = (UIAchievementItem)Object.Instantiate(ItemPrefab);
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_grid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_grid.gameObject.layer);

        return item;
    }

    //播放奖励发射
    private void PlayGainAwardEff(UIAchievementItem item)
    {
        if (item == null)
        {
            return;
        }
        // The same 0.3 s is used for the effect's auto-destroy timeout, the tween's length and the
        // Invoke delay, so the coin vanishes on reaching the gold icon just as the gold scale
        // effect starts.
        float time = 0.3f;
        Vector3 from = item.coinSprite.transform.position;
        GameObject go = Object.Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(EffectID.GAIN_GOLD)) as GameObject;
        go.AddComponent("EffectAutoDestroy");
        go.GetComponent<EffectAutoDestroy>().TimeOut = time;
        GameObjectTool.AttachToFatherWithRestore(go, gameObject);
        NGUITools.SetLayer(go, gameObject.layer);

        // z = -3 puts the effect in front of the list.
        go.transform.position = new Vector3(from.x, from.y, -3);
        Hashtable tParms = new Hashtable();
        Vector3 vec = titlePanel.m_goldIcon.transform.position;
        //飞到金币位置缩小消失
        tParms.Add("position", new Vector3(vec.x, vec.y, go.transform.position.z));
        tParms.Add("time", time);
        tParms.Add("easeType", iTween.EaseType.easeInCirc);
        iTween.MoveTo(go, tParms);

        //播放金币变化动效
        Invoke("PlayGoldEff", time);
    }

    //播放金币变化动效
    private void PlayGoldEff()
    {
        titlePanel.PlayGoldScale(true);
    }

    //播放飞出屏幕
    private void PlayFlyOutScreen(UIAchievementItem item)
    {
        if (item == null)
        {
            return;
        }
        float time = 0.4f;
        Vector3 pos = item.transform.localPosition;
        // The target is one panel view width to the left, measured in the row's own space, which
        // moves the row out of the visible area.
        Vector3 vec = item.transform.TransformPoint(-ScrollView.panel.GetViewSize().x, 0, 0);
        Hashtable tParms = new Hashtable();
        tParms.Add("position", vec);
        tParms.Add("time", time);
        tParms.Add("easeType", iTween.EaseType.easeInCirc);
        iTween.MoveTo(item.gameObject, tParms);
        // The rows are re-sorted 0.6 s after the start, 0.2 s after the 0.4 s flight has ended.
        Invoke("resetSort", time + 0.2f);
    }
}
