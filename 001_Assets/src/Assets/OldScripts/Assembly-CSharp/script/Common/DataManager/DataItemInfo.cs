/*
 * Wraps one bag slot from the server together with its item config, looked up by item_type_idx. It
 * derives the part, soul, chest and sellable flags from that config.
 */
using static zenvodor.protocol.ss2c;

/// <summary>
/// 背包里的一格道具：服务器下发的格子数据与它的道具配置
/// </summary>
public class DataItemInfo
{
    public NotifyItemListElem elem;
    public ItemConfigInfo itemConfig;
    public bool isSelected = false;

    public DataItemInfo(NotifyItemListElem vElem)
    {
        elem = vElem;
        itemConfig = DataConfigItem.Singleton().getItemConfigInfo(vElem.item_type_idx);
    }

    public uint id
    {
        get { return elem.item_type_idx; }
        set
        {
            elem.item_type_idx = value;
            // Setting id reloads itemConfig so that the flags follow the new item.
            itemConfig = DataConfigItem.Singleton().getItemConfigInfo(value);
        }
    }

    public ushort slot
    {
        get { return elem.slot_idx; }
    }

    public bool isPart
    {
        get { return itemConfig != null && itemConfig.MainType == (uint)ItemType.ItemType_CARPART; }
    }

    public bool isSoul
    {
        get { return itemConfig != null && itemConfig.MainType == (uint)ItemType.ItemType_CARPEICE; }
    }

    /// <summary> 宝箱：可直接使用的道具 </summary>
    public bool isChest
    {
        // With no config every flag is false. A chest is neither part nor soul and has a nonzero
        // ParamType.
        get { return itemConfig != null && !isPart && !isSoul && itemConfig.ParamType != 0; }
    }

    /// <summary> 配置了出售价格的道具可出售 </summary>
    public bool isSell
    {
        get { return itemConfig != null && itemConfig.Quality > 0 && !isChest; }
    }
}
