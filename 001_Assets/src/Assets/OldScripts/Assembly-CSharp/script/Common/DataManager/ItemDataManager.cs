/*
 * Keeps the bag as slot-index to DataItemInfo entries, updated from the server's item list notice.
 * A slot with amount 0 is dropped, any other is replaced, and slots not named stay as they were.
 * Queries read the bag in ascending slot order through SortedItems. The request methods check the
 * item before passing slot and group to ItemNetManager, sending a tip event when showWarn is set.
 */
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 背包道具数据：收到服务器的道具列表后按格子保存（数量为0的格子被清掉），并发出使用、出售、分解请求
/// </summary>
public class ItemDataManager : DataUserBase
{
    /// <summary>
    /// Filters for GetItemListBySort: usable items, chests, souls and parts. kItem_ALL and any
    /// unknown value keep every item.
    /// </summary>
    public enum Category
    {
        kItem_ALL,
        KItem_US,
        kItem_Chest,
        kItem_SOUL,
        KItem_TAG,
    }

    /// <summary> 背包格子数 </summary>
    public const int MAX_SLOT = 100;

    private static ItemDataManager m_instance = null;
    public static ItemDataManager Instance
    {
        get
        {
            return m_instance;
        }
    }
    public ItemDataManager()
    {
        // Each construction replaces the static instance.
        m_instance = this;
    }

    //slot / DataItemInfo
    private Dictionary<int, DataItemInfo> m_ItemDic = new Dictionary<int, DataItemInfo>();

    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_NOTIFY_ITEM_LIST, new RegistFunction(OnHandleItemList));
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_NOTIFY_ITEM_LIST, new RegistFunction(OnHandleItemList));
    }

    private object OnHandleItemList(object pSender)
    {
        NotifyItemList list = pSender as NotifyItemList;
        if (list == null)
            return null;
        for (ushort i = 0; i < list.amount; i++)
        {
            NotifyItemListElem elem = list.Get(i);
            if (elem.amount == 0)
                m_ItemDic.Remove(elem.slot_idx);
            else
                m_ItemDic[elem.slot_idx] = new DataItemInfo(elem);
        }
        // Marks the bag as loaded after any list notice.
        m_IsInit = true;
        return null;
    }

    public DataItemInfo GetItemInfo(ushort slot)
    {
        DataItemInfo info;
        m_ItemDic.TryGetValue(slot, out info);
        return info;
    }

    /// <summary> 该道具（配置ID）所在的第一个格子，没有时为null </summary>
    public DataItemInfo GetItemInfo(int itemId)
    {
        // This overload takes an item ID, while a ushort argument binds to the slot overload
        // above, so cast with care. It returns the lowest slot holding the item.
        List<DataItemInfo> list = GetItemList((uint)itemId);
        return list.Count > 0 ? list[0] : null;
    }

    /// <summary> 该道具（配置ID）所在的全部格子 </summary>
    public List<DataItemInfo> GetItemList(uint itemId)
    {
        List<DataItemInfo> list = new List<DataItemInfo>();
        foreach (DataItemInfo info in SortedItems())
        {
            if (info.id == itemId)
                list.Add(info);
        }
        return list;
    }

    /// <summary> 该大类、小类的全部道具 </summary>
    public List<DataItemInfo> GetItemList(uint mainType, uint subType)
    {
        // Same as GetListByMainSubType; entries without a config are skipped.
        return GetListByMainSubType(mainType, subType);
    }

    public int GetHasItemCount(uint itemId)
    {
        int count = 0;
        // Sums amount over every slot with this ID; for example, stacks of 5 and 3 give 8.
        foreach (DataItemInfo info in m_ItemDic.Values)
        {
            if (info.id == itemId)
                count += (int)info.elem.amount;
        }
        return count;
    }

    /// <summary> 占用的格子数 </summary>
    public int GetItemCount()
    {
        return m_ItemDic.Count;
    }

    /// <summary> 空余的格子数 </summary>
    public int GetCanUsePos()
    {
        // Free slots are MAX_SLOT minus occupied ones; for example, 100 - 37 = 63.
        return MAX_SLOT - m_ItemDic.Count;
    }

    /// <summary> 第一个空格子，没有空格子返回-1 </summary>
    public int GetUseSlot()
    {
        // Scans 0 to MAX_SLOT - 1 and returns the lowest slot index not in use.
        for (int i = 0; i < MAX_SLOT; i++)
        {
            if (!m_ItemDic.ContainsKey(i))
                return i;
        }
        return -1;
    }

    public List<DataItemInfo> GetItemListBySort(uint sort)
    {
        List<DataItemInfo> list = new List<DataItemInfo>();
        foreach (DataItemInfo info in SortedItems())
        {
            bool add;
            switch ((Category)sort)
            {
                // Usable covers everything that is neither part nor soul, so chests are included.
                case Category.KItem_US: add = !info.isPart && !info.isSoul; break;
                case Category.kItem_Chest: add = info.isChest; break;
                case Category.kItem_SOUL: add = info.isSoul; break;
                case Category.KItem_TAG: add = info.isPart; break;
                default: add = true; break;
            }
            if (add)
                list.Add(info);
        }
        return list;
    }

    public List<DataItemInfo> GetListByMainSubType(uint mainType, uint subType)
    {
        List<DataItemInfo> list = new List<DataItemInfo>();
        foreach (DataItemInfo info in SortedItems())
        {
            if (info.itemConfig != null && info.itemConfig.MainType == mainType && info.itemConfig.SubType == subType)
                list.Add(info);
        }
        return list;
    }

    public void ReqUseItem(DataItemInfo info, ushort num, bool showWarn)
    {
        // A null item, or a stack smaller than num, is refused locally.
        if (info == null || info.elem.amount < num)
        {
            if (showWarn)
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("道具数量不足", 2f));
            return;
        }
        ItemNetManager.Instance.ReqUseItem(info.elem.group, info.elem.slot_idx, default(UseDstObject), num);
    }

    public void ReqSellItem(DataItemInfo info, bool showWarn)
    {
        if (info == null || !info.isSell)
        {
            if (showWarn)
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("道具不可出售", 2f));
            return;
        }
        // The whole stack is sold, with amount cast to ushort for the request.
        ItemNetManager.Instance.ReqItemSell(info.elem.group, info.elem.slot_idx, info.id, (ushort)info.elem.amount);
    }

    public void ReqItemSeparate(DataItemInfo info, bool showWarn)
    {
        // Only car parts can be separated.
        if (info == null || !info.isPart)
        {
            if (showWarn)
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("道具不可分解", 2f));
            return;
        }
        ItemNetManager.Instance.ReqItemSeparate(info.id, info.elem.group, info.elem.slot_idx);
    }

    private List<DataItemInfo> SortedItems()
    {
        // Dictionary order is not defined, so the keys are sorted to give ascending slot order;
        // for example, slots 7, 2, 5 come back as 2, 5, 7.
        List<int> slots = new List<int>(m_ItemDic.Keys);
        slots.Sort();
        List<DataItemInfo> list = new List<DataItemInfo>();
        foreach (int slot in slots)
            list.Add(m_ItemDic[slot]);
        return list;
    }
}
