// Stand-in for the game's server: the item bag, in the layouts that the game's c2ss/ss2c classes write and read.
using Net;

public static class ItemHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_QUERYBAG, ReqQueryItemBag);
    }

    // c2ss.ReqQueryItemBag (no fields) -> ss2c.NotifyItemList { byte group, byte warehouse_bag_slot_count,
    // ushort amount, NotifyItemListElem[] { ushort slot_idx, uint item_type_idx, ushort amount, uint item_flag, uint exp } }.
    static void ReqQueryItemBag(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_ITEM_LIST);
        ba.Put((byte)zenvodor.app.item.ItemGroupID.BAG);
        ba.Put((byte)0);
        ba.Put((ushort)character.Items.Count);
        foreach (ServerItem item in character.Items)
        {
            ba.Put(item.SlotIdx);
            ba.Put(item.ItemTypeIdx);
            ba.Put(item.Amount);
            ba.Put(item.ItemFlag);
            ba.Put(item.Exp);
        }
        client.Reply(ServerPacket.End(ba));
    }
}
