/*
 * Keeps the client's copy of the player's car girls, keyed by server main id, and wraps the
 * select, level-up and activate requests with local checks that can show tips. Awake stores the
 * instance in a static field that Singleton returns. OnEnable and OnDisable attach and detach the
 * two network handlers. List notifications are routed by status to a full reload, an add, a delete
 * or an in-place update, and then the selected girl is resolved again from the message. The
 * isChange flag marks the cached id list in m_girlList as stale, and GetGirlList rebuilds it when
 * the flag is set. Newly unlocked girls are tracked apart from the main data until a caller takes
 * the mark.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app.item;
using zenvodor.app.scene;


public class CarGirlDataManager : DataUserBase
{
    /// <summary>
    /// Assigned only in Awake, so Singleton returns null before that runs.
    /// </summary>
    public static CarGirlDataManager dataShopManager;

    //当前使用的model ID
    public uint m_SelectGirlID;

	//当前选中使用对象所用的女郎main  id
	public uint m_selMainID;
	//当前展示的女郎id
	public uint m_ShowGirlID;

    /// <summary>
    /// Keyed by the element's mainID, while the values carry a separate id. It is emptied by a full
    /// reload and by SetIsInit(false).
    /// </summary>
    public Dictionary<uint, DataGirlInfo> m_InfoDic = new Dictionary<uint, DataGirlInfo>();
    /// <summary>
    /// Keyed by the element's ID, not its mainID. SetIsInit does not clear it; an entry leaves only
    /// through GetNewUnlockGirl with del set to true.
    /// </summary>
    public Dictionary<uint, DataGirlInfo> m_newUnlockDic = new Dictionary<uint, DataGirlInfo>();

    //需要服务器而改变的时候使用，保证同上次数据一致，方便外界判断
    private bool isChange = true;
    /// <summary>
    /// Holds the values from the last rebuild in GetGirlList and is read back only while isChange
    /// is false.
    /// </summary>
    private List<uint> m_girlList = new List<uint>();

    public CarGirlDataManager()
    {
    }
    /// <summary>
    /// Passing false drops all girl data and marks the cached list stale, so the next GetGirlList
    /// returns an empty array. Passing true keeps the data as it is.
    /// </summary>
    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        if (IsInit)
        {
            return;
        }
        isChange = true;
        m_InfoDic.Clear();
    }

    public static CarGirlDataManager Singleton()
    {
        return dataShopManager;
    }

    void Awake()
    {
        dataShopManager = this;
    }
    /// <summary>
    /// Registration here is paired with unregistration in OnDisable, so the handlers are active
    /// only while the component is enabled.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_OPT_RESULT, OnCarGirlOptResult);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_OPT_RESULT, OnCarGirlOptResult);
    }

    #region 事件处理
    /// <summary>
    /// 收到女郎列表
    /// </summary>
    private object OnHandleReceiveGirlList(object pSender)
    {
        // The update, level and active statuses all go to OnServerUpdateGirl, which tells the
        // active case apart on its own and records unlocks for it.
        NotifyCarGirlList data = pSender as NotifyCarGirlList;
        switch (data.status)
        {
            case zenvodor.app.girl.OptResultType.kGirlListInit:
                OnServerUpdataList(data);
                break;
            case zenvodor.app.girl.OptResultType.kGirlListAdd:
                OnServerAddGirl(data);
                break;
            case zenvodor.app.girl.OptResultType.kGirlListDel:
                OnServerDelGirl(data);
                break;
            case zenvodor.app.girl.OptResultType.kGirlListUpdate:
                OnServerUpdateGirl(data);
                break;
            case zenvodor.app.girl.OptResultType.kGirlListOpLevel:
                OnServerUpdateGirl(data);
                break;
            case zenvodor.app.girl.OptResultType.kGirlListOpActive:
                OnServerUpdateGirl(data);
                break;
        }
        // This runs after the dictionary has changed, so a curr_girl_id that arrived in the same
        // message can already be found. For a delete it runs a second time, so SELECT_GIRL is sent
        // twice.
        SetGirlID(data.curr_girl_id);

        SetIsInit(true);
        return null;
    }

    private object OnCarGirlOptResult(object pSender)
    {
        NotifyCarGirlOptResult network_data = pSender as NotifyCarGirlOptResult;
        // Only a successful activation changes the selection, and it uses new_girl_id from the
        // result.
        if (network_data.result == zenvodor.app.girl.ECarGirlOptResult.kResultActive)
        {
            SetGirlID(network_data.new_girl_id);
        }

        // Each known result maps to a localization key, and kResultActive and kResultMaintain
        // share GIRL_TIP_2. Any other result leaves the string empty and nothing is logged. The
        // text goes only to the log, not to a tip.
        string str = string.Empty;
        switch (network_data.result)
        {
            case zenvodor.app.girl.ECarGirlOptResult.kResultErrorPara:
                str = Localization.Get("GIRL_TIP_1");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultActive:
                str = Localization.Get("GIRL_TIP_2");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultDataBlockError:
                str = Localization.Get("GIRL_TIP_3");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultLevelUp:
                str = Localization.Get("GIRL_TIP_4");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultMaintain:
                str = Localization.Get("GIRL_TIP_2");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultSkillInc:
                str = Localization.Get("GIRL_TIP_5");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultSkillDec:
                str = Localization.Get("GIRL_TIP_6");
                break;
            case zenvodor.app.girl.ECarGirlOptResult.kResultMuchBlock:
                str = Localization.Get("GIRL_TIP_7");
                break;
        }
        if (!string.IsNullOrEmpty(str))
        {
            LogManager.Log(str);
        }
        return null;
    }



    /// <summary>
    /// This is a full replacement. If one message holds the same mainID twice, the later element
    /// updates the entry the earlier one created. Only the first amount elements are read.
    /// </summary>
    private void OnServerUpdataList(NotifyCarGirlList data)
    {
        if (data == null) 
        { 
            return; 
        }
        isChange = true;
        m_InfoDic.Clear();
        uint mainID;
        for (int i = 0; i < data.amount; ++i)
        {
            mainID = data.elems[i].mainID;
            if (m_InfoDic.ContainsKey(mainID))
            {
                m_InfoDic[mainID].UpdateData(mainID, data.elems[i]);
                continue;
            }
            m_InfoDic.Add(mainID, new DataGirlInfo(mainID, data.elems[i]));
        }
    }

    /// <summary>
    /// Each element is inserted or updated, marked as unlocked by its girl ID, and announced
    /// through OPEN_NEW_GIRL. A message with three elements therefore sends three events.
    /// </summary>
    private void OnServerAddGirl(NotifyCarGirlList data)
    {
        uint mainId = 0;
		uint girlId = 0;
        isChange = true;
        for (int i = 0; i < data.amount; ++i)
        {
            mainId = data.elems[i].mainID;
            girlId = data.elems[i].ID;
            if (m_InfoDic.ContainsKey(mainId))
            {
                m_InfoDic[mainId].UpdateData(mainId, data.elems[i]);
            }
            else
            {
                m_InfoDic.Add(mainId, new DataGirlInfo(mainId, data.elems[i]));
            }

            OnUnlockGirl(girlId, data.elems[i]);
            OnOpenNewGirl(girlId);
        }
    }

    /// <summary>
    /// An unknown id is logged, but Remove is still called and simply has no effect. The selection
    /// is then resolved again, so deleting the selected girl falls to the rules in SetGirlID.
    /// </summary>
    private void OnServerDelGirl(NotifyCarGirlList data)
    {
        if(data == null)
        {
            return;
        }
        isChange = true;
        uint tId;
        for (int i = 0; i < data.amount; ++i)
        {
            tId = data.elems[i].mainID;
            if (!m_InfoDic.ContainsKey(tId))
            {
                Debug.LogError("not to be covered girl id=" + tId);
            }
            m_InfoDic.Remove(tId);
        }
        SetGirlID(data.curr_girl_id);
    }

    /// <summary>
    /// Elements whose mainID is not already known are skipped, never added. In the active case each
    /// updated girl is also put in the unlock dictionary.
    /// </summary>
    private void OnServerUpdateGirl(NotifyCarGirlList data)
    {
        if (data == null)
        {
            return;
        }
        isChange = true;
        uint mainId;
        for (int i = 0; i < data.amount; ++i)
        {
            mainId = data.elems[i].mainID;

            DataGirlInfo girlInfo;
            if(!m_InfoDic.TryGetValue(mainId, out girlInfo))
            {
                Debug.LogError("not to be covered girl id=" + mainId);
                continue;
            }
            girlInfo.UpdateData(mainId, data.elems[i]);

            if (data.status == zenvodor.app.girl.OptResultType.kGirlListOpActive)
                OnUnlockGirl(data.elems[i].ID, data.elems[i]);
        }
    }

    /// <summary>
    /// The first record for an id wins, so a later unlock of the same id keeps the older snapshot.
    /// </summary>
    private void OnUnlockGirl(uint id, SCarGirlInfoClient elem)
    {
        if (m_newUnlockDic.ContainsKey(id) == false)
        {
            m_newUnlockDic.Add(id, new DataGirlInfo(elem.mainID, elem));
        }
    }
    private void OnOpenNewGirl(uint id)
    {
        SendEvent(GameEvent.EventGirl.OPEN_NEW_GIRL, id);
    }

    //设置当前使用的女郎
    private void SetGirlID(uint main_id)
    {
        // If main_id is found, both fields come from the stored info. If main_id is 0 and a girl
        // is selected, both fields are cleared. An unknown non-zero main_id keeps the previous
        // selection. In every case SELECT_GIRL is sent with the current m_SelectGirlID.
        DataGirlInfo info = GetGirlInfo(main_id);
		if (info != null) {
			m_SelectGirlID = info.id;
			m_selMainID = info.mainID;
		}
		else if(main_id == 0 && m_SelectGirlID != main_id)
		{
			m_SelectGirlID = 0;
			m_selMainID = 0;
		}

        SendEvent(GameEvent.EventGirl.SELECT_GIRL, m_SelectGirlID);
    }

    #endregion

	/// <summary>
	/// 请求选择指定ID的女郎
	/// </summary>
	/// <param name="GirlID">Girl I.</param>
	public void ReqSelectCarGirl( uint GirlID, bool showWarn = true ) {
		//当前选中的女郎，不做恶意点击
		if (!CanSelectGirl(GirlID)) {
			// CanSelectGirl is called without showWarn, so it shows its tips by default whatever
			// the caller passed.
			return;
		}
		CarGirlNetManaer.Instance.ReqSelectCarGirl( GirlID );
	}

	/// <summary>
	/// 请求升级指定ID的女郎
	/// </summary>
	public void ReqUpLvGirl( uint id, int num = 1, bool showWarn = true )
	{
        // After the checks pass, the current model's NextModelID gives the config whose upInfo
        // describes the cost. If the cost is an item, that item's inventory group and slot are
        // sent; otherwise both stay 0. Operation code 2 is sent with the current MainID and num as
        // the count.
        if (!CanUpLvGirl(id, showWarn))
        {
			return;
		}
        ModelConfigInfo nextInfo = DataConfigModel.Singleton().GetModelConfigInfo(id);
        ModelConfigInfo lvUpInfo = DataConfigModel.Singleton().GetModelConfigInfo(nextInfo.NextModelID);
        byte item_group = 0;
		ushort item_slot = 0;
		if (lvUpInfo.upInfo.isItem) {
            DataItemInfo item = ItemDataManager.Instance.GetItemInfo((int)lvUpInfo.upInfo.id);
            item_group = item.elem.group;
            item_slot = item.slot;
		}
        CarGirlNetManaer.Instance.ReqOperatorCarGirl(2, nextInfo.MainID, item_group, item_slot, (uint)num);
	}

	/// <summary>
	/// 请求激活指定ID的女郎
	/// </summary>
	public void ReqActivationGirl( uint id, bool showWarn = true )
	{
        if (!CanActivationGirl(id, showWarn))
        {
			return;
		}
        ModelConfigInfo nextInfo = DataConfigModel.Singleton().GetModelConfigInfo(id);
        // The confirmation tip shows ActiveValue between colour markup tags, and the model id is
        // passed as the callback object so SendReqActivationGirl can find the config again.
        string str = Localization.Get("TXT_2") + "[ffba00]" + nextInfo.ActiveValue + "[-]" + Localization.Get("GIRL_TIP_9");
        TipManager.Instance.ShowTip(str, SendReqActivationGirl, new string[] { Localization.Get("GIRL_TIP_8") }, id);
    }

    private void SendReqActivationGirl(int index, object vObj)
    {
        // Only button index 0, the single confirm button, sends the request. It uses operation
        // code 1 with the group and slot of the activeInfo item, and ActiveValue as the amount.
        if (index != 0)
        {
            return;
        }
        ModelConfigInfo nextInfo = DataConfigModel.Singleton().GetModelConfigInfo((uint)vObj);
        DataItemInfo item = ItemDataManager.Instance.GetItemInfo((int)nextInfo.activeInfo.id);
        CarGirlNetManaer.Instance.ReqOperatorCarGirl(1, nextInfo.MainID, item.elem.group, item.slot, nextInfo.ActiveValue);
    }

	/// <summary>
	/// 是否可以选择指定ID的女郎
	/// </summary>
	public bool CanSelectGirl(uint id, bool showWarn = true)
    {
		// The checks run in this order: already selected, config present, prerequisite model
		// owned, then required level and star passed. The id is compared with m_SelectGirlID, not
		// with a main id.
		string s = string.Empty;
        //相同对象，无需重复选择
		if ( m_SelectGirlID == id ) {
            if (showWarn)
            {
                s = Localization.Get("GIRL_TIP_10");
                TipManager.Instance.ShowTip(s);
            }
            return false;
		}
        ModelConfigInfo nextInfo = DataConfigModel.Singleton().GetModelConfigInfo(id);
        if (nextInfo == null)
        {
            LogManager.LogError("xml error ->[DataConfigModel] -> id = " + id);
			return false;
		}
        // The prerequisite is checked only when UnlockModelID resolves to a config. Ownership is
        // tested by that config's MainID in m_InfoDic.
        ModelConfigInfo unlockInfo = DataConfigModel.Singleton().GetModelConfigInfo(nextInfo.UnlockModelID);
        if (unlockInfo != null)
        {
			DataGirlInfo girlInfo = GetGirlInfo( unlockInfo.MainID );
			if ( girlInfo == null ) {
                if (showWarn)
                {
                    s = Localization.Get("GIRL_TIP_11") + "[ffba00]" + unlockInfo.Name + "[-]";
                    TipManager.Instance.ShowTip(s);
                }
                return false;
			}
		}
        bool isPassed = DataUserManager.Singleton().GetUserInstance().HadPlayedEle(nextInfo.UnlockCopyID, nextInfo.UnlockCopyIDStar);
        if(!isPassed)
        {
            if (showWarn)
            {
                // The level config is looked up only to name the level in the warning. Without a
                // warning, a missing level config is not noticed.
                LevelDataInfo levelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(nextInfo.UnlockCopyID);
                if (levelInfo == null)
                {
                    LogManager.LogError("xml error -> [DataConfigLevel] -> id = " + nextInfo.UnlockCopyID);
                    return false;
                }
                s = Localization.Get("GIRL_TIP_12") + levelInfo.Name;
                TipManager.Instance.ShowTip(s);
            }
            return false;
        }
        
		return true;
    }

	/// <summary>
	/// 是否可以升级指定ID的女郎
	/// </summary>
	public bool CanUpLvGirl(uint id, bool showWarn = true)
    {
        // The checks run in this order: config, next model (none gives the GIRL_TIP_13 tip),
        // owned, active, and finally the cost of the next model's upInfo.
        ModelConfigInfo info = DataConfigModel.Singleton().GetModelConfigInfo(id);
		string s = string.Empty;
		if (info == null) {
			LogManager.LogError("xml error ->[DataConfigModel] -> id = " + id);
			return false;
		}
        ModelConfigInfo nextInfo = DataConfigModel.Singleton().GetModelConfigInfo(info.NextModelID);
        if (nextInfo == null)
        {
            if (showWarn)
            {
                s = Localization.Get("GIRL_TIP_13");
                TipManager.Instance.ShowTip(s);
            }
            return false;
		}

		DataGirlInfo girlInfo = GetGirlInfo( info.MainID );
		if ( girlInfo == null ) {
			LogManager.LogError("data error -> DataGirlInfo -> id = " + info.MainID);
			return false;
		}
		//未激活状态
		if (girlInfo.isActive == false) {
            if (showWarn)
            {
                s = Localization.Get("GIRL_TIP_14");
                TipManager.Instance.ShowTip(s);
            }
            return false;
		}
        bool isEnough  = CostDataManager.CheckCostEnough(nextInfo.upInfo, true);
        if (!isEnough)
        {
            return false;
        }
        return true;

    }

	/// <summary>
	/// 是否可以激活指定ID的女郎
	/// </summary>
	public bool CanActivationGirl(uint id, bool showWarn = true)
    {
        // The girl must be owned but not yet active. The cost is taken from this model's own
        // activeInfo, whereas level-up uses the next model's upInfo.
        ModelConfigInfo info = DataConfigModel.Singleton().GetModelConfigInfo(id);
		string s = string.Empty;
		if (info == null) {
			LogManager.LogError("xml error ->[DataConfigModel] -> id = " + id);
			return false;
		}
		DataGirlInfo girlInfo = GetGirlInfo( info.MainID );
		if ( girlInfo == null ) {
			LogManager.LogError("data error -> DataGirlInfo -> id = " + info.MainID);
			return false;
		}

		//已激活状态
		if (girlInfo.isActive) {
            if (showWarn)
            {
                s = Localization.Get("GIRL_3");
                TipManager.Instance.ShowTip(s);
            }
                    return false;
		}
        bool isEnough  = CostDataManager.CheckCostEnough(info.activeInfo, true);
        if (!isEnough)
        {
            return false;
        }
        return true; 
	}




    //陪她玩，请求前往快车
    private void OnGoRelay(int index, object vObj)
    {
        // A tip callback; button index 0 runs CanGoRelay with warnings shown.
        if (index == 0)
        {
            CanGoRelay(true);
        }
    }

    public bool CanGoRelay(bool showWarn = true)
    {
        // Entry is tested for the practice competition type. When it is blocked, the warning names
        // the task that opens it, found through the race's TaskOpenID.
        CompetitionType tEctType = zenvodor.app.scene.CompetitionType.kPractice;
        if (!DataUserManager.Singleton().GetUserInstance().CanRaceEnter(tEctType))
        {
            if (showWarn)
            {
                RaceDataInfo raceInfo = DataConfigRace.Singleton().GetTargetRace((uint)tEctType, MainType.None);
                TaskConfigInfo taskInfo = DataConfigTask.Singleton().GetConfigInfo(raceInfo.TaskOpenID);
                string mStr = Localization.Get("GIRL_TIP_19") + taskInfo.Name;
                TipManager.Instance.ShowTip(mStr);
            }
            return false;
        }

        // Besides answering true, a successful check opens the relay race UI.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIRelayRaceInterface");
        return true;
    }

    /// <summary>
    /// 获取指定ID的女郎数据
    /// </summary>
    public DataGirlInfo GetGirlInfo(uint GirlID)
    {
        // Despite the parameter name, the lookup key is the main id used by m_InfoDic.
        DataGirlInfo info;
        if (m_InfoDic.TryGetValue(GirlID, out info))
        {
            return info;
        }
        return null;

    }

    /// <summary>
    /// 减少当前选中girl的陪玩次数
    /// </summary>
    public void CutDownGirlUseCount()
    {
        //服务器来通知消耗，等待时间较长，所以修改本地对象
        isChange = true;

        // The times count of the selected main id is lowered locally. If that main id is not
        // stored, nothing changes, though the list cache is still marked stale.
        DataGirlInfo info;
		if (m_InfoDic.TryGetValue(m_selMainID, out info))
        {
            info.m_Elem.times--;
        }
    }

    /// <summary>
    /// Reports whether the id is marked as newly unlocked; with del set to true the mark is taken,
    /// so the next call returns false.
    /// </summary>
    public bool GetNewUnlockGirl(uint id, bool del = false)
    {
        DataGirlInfo girl;
        if (m_newUnlockDic.TryGetValue(id, out girl))
        {
            if (del)
            {
                m_newUnlockDic.Remove(id);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取女郎拥有的列表
    /// </summary>
    public uint[] GetGirlList()
    {
        // Each call returns a new array, so callers cannot change the cache.
        if (!isChange)
        {
            return m_girlList.ToArray();
        }
        isChange = false;
        m_girlList.Clear();
        // The list holds each info's id, not its main id, in the dictionary's enumeration order.
        foreach (DataGirlInfo info in  m_InfoDic.Values)
        {
            m_girlList.Add(info.id);
        }
        return m_girlList.ToArray();
    }
}
