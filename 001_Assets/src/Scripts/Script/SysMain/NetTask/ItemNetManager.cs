/*
 * Builds client-to-server item request messages from group, slot and unit arguments and passes
 * each one to the inherited SendEvent with a message index. Callers reach one shared object
 * through Instance.
 */
using UnityEngine;
using zenvodor.protocol;
using zenvodor.app;
using zenvodor.app.item;
using zenvodor.app.unit;

public class ItemNetManager:DataUserBase
{
    /// <summary>
    /// Each construction overwrites the shared instance, so Instance returns the most recently
    /// built object, not only the one it created lazily.
    /// </summary>
    public ItemNetManager()
    {
        m_instance = this;
    }

    static private ItemNetManager m_instance = null;
    static public ItemNetManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ItemNetManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// num defaults to 1, so a call without a count asks for a single use; use_obj is passed into
    /// the message unchanged.
    /// </summary>
    public void ReqUseItem(byte group, ushort slot_id, UseDstObject use_obj, ushort num=1)
    {
        zenvodor.protocol.c2ss.ItemUse msg=new zenvodor.protocol.c2ss.ItemUse();
        msg.group=group;
        msg.slot_id=slot_id;
        msg.count=num ;
        msg.dst_object = use_obj;

        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_USE, msg);
    }


    /// <summary>
    /// The src parameters fill the message's source unit, group and index fields, and the tar
    /// parameters fill the destination fields, one to one.
    /// </summary>
    public void ReqEquipItem(ItemGroupID scr_group, ItemGroupID tar_group, ushort scr_slot_id,
        ushort tar_slot_id, UnitID scr_unit, UnitID tar_unit)
    {
        zenvodor.protocol.c2ss.ItemEquip msg = new zenvodor.protocol.c2ss.ItemEquip();
        msg.src_unit_id = scr_unit;
        msg.scr_group = scr_group;
        msg.scr_index = scr_slot_id;

        msg.dst_unit_id = tar_unit;
        msg.dst_group = tar_group;
        msg.dst_index = tar_slot_id;

        msg.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_EQUIP, msg);
    }

    public void ReqItemSell(byte group, ushort slot, uint item_id, ushort item_count)
    {
        zenvodor.protocol.c2ss.ReqItemSell msg=new zenvodor.protocol.c2ss.ReqItemSell();
        msg.group = (ItemGroupID)group;
        msg.index = slot;
        msg.item_idx = item_id;
        msg.item_count = item_count ;

        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_SELL, msg);
    }

	public void ReqItemSeparate(uint rule, byte group, ushort slot)
	{
		zenvodor.protocol.c2ss.ReqSeparate msg = new zenvodor.protocol.c2ss.ReqSeparate();
		msg.rule_idx = rule;
		msg.group = (ItemGroupID)group;
		msg.index = slot;
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_SELL, msg);
	}
}
