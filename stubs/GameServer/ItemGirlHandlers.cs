// Stand-in for the game's server: composing and selling items, in the layouts that the game's c2ss/ss2c classes write
// and read. The compose rules are the client's table (Resources/Compose.xml), the sell prices Item.xml's Sell_Value.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;
using zenvodor.app.item;

public static class ItemGirlHandlers
{
    // Compose.xml's Cost_ID as UIItemCompose reads it: 4 coins (Copper), 57 diamonds (Gold).
    const uint CostCoin = 4;
    const uint CostDiamond = 57;
    const byte Refused = 1;

    static Dictionary<uint, XmlElement> s_Compose;
    static Dictionary<uint, XmlElement> s_Item;

    public static void Register(GameServer server)
    {
        server.Handle(zenvodor.protocol.c2ss.kMSGIDX_REQ_ITEM_COMPOSE_MATER, ReqItemCompose);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REP_ITEM_SELL, ReqItemSell);
    }

    // c2ss.ReqItemCompose { uint rule_id, ushort count, [ushort num, { ushort index, ushort item_count }[num]] }:
    // count times the rule's Com_Num of its Source_ID, taken from the slots named, and count times its cost, make count of
    // its Item_ID. -> ss2c.NotifyItemList of the slots changed (amount 0: emptied), ss2c.NotifyCharModification (money),
    // ss2c.RepItemShowResult { byte action_type (HANDCRAFT), byte err_type, Compose_item { uint item_type_idx,
    // uint item_count } }; a refusal is the result alone with err_type not 0.
    static void ReqItemCompose(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        uint ruleId;
        ushort count;
        bin.Get_(out ruleId);
        bin.Get_(out count);
        List<KeyValuePair<ServerItem, ushort>> takes = new List<KeyValuePair<ServerItem, ushort>>();
        XmlElement rule = Row(ref s_Compose, "Compose.xml", "Compose", ruleId);
        uint given = 0;
        if (bin.Length - bin.mRP >= 2)
        {
            ushort num;
            bin.Get_(out num);
            for (int i = 0; i < num; i++)
            {
                ushort index, itemCount;
                bin.Get_(out index);
                bin.Get_(out itemCount);
                ServerItem item = character.Items.Find(it => it.SlotIdx == index);
                if (item == null || rule == null || item.ItemTypeIdx != Attr(rule, "Source_ID") || item.Amount < itemCount)
                {
                    Result(client, Refused, 0, 0);
                    return;
                }
                takes.Add(new KeyValuePair<ServerItem, ushort>(item, itemCount));
                given += itemCount;
            }
        }
        if (rule == null || count == 0 || given != count * Attr(rule, "Com_Num"))
        {
            Result(client, Refused, 0, 0);
            return;
        }
        ulong coins = 0, diamonds = 0;
        string[] costIds = rule.GetAttribute("Cost_ID").Split('|');
        string[] costValues = rule.GetAttribute("Cost_Value").Split('|');
        for (int i = 0; i < costIds.Length && i < costValues.Length; i++)
        {
            if (costIds[i].Length == 0)
                continue;
            if (XmlConvert.ToUInt32(costIds[i]) == CostCoin)
                coins += (ulong)count * XmlConvert.ToUInt32(costValues[i]);
            else if (XmlConvert.ToUInt32(costIds[i]) == CostDiamond)
                diamonds += (ulong)count * XmlConvert.ToUInt32(costValues[i]);
        }
        if (character.Copper < coins || character.Gold < diamonds)
        {
            Result(client, Refused, 0, 0);
            return;
        }
        character.Copper -= coins;
        character.Gold -= diamonds;

        List<ServerItem> changed = new List<ServerItem>();
        foreach (KeyValuePair<ServerItem, ushort> take in takes)
        {
            take.Key.Amount -= take.Value;
            if (!changed.Contains(take.Key))
                changed.Add(take.Key);
        }
        character.Items.RemoveAll(it => it.Amount == 0);
        uint made = Attr(rule, "Item_ID");
        ShopHandlers.AddItem(character, made, count);
        changed.Add(character.Items.Find(it => it.ItemTypeIdx == made));

        client.Reply(ItemList(changed));
        client.Reply(ShopHandlers.MoneyModification(character));
        Result(client, 0, made, count);
    }

    // c2ss.ReqItemSell { byte group, ushort index, uint item_idx, ushort item_count } (its header is
    // kMSGIDX_REP_ITEM_SELL): the items go for Item.xml's Sell_Value coins each. -> ss2c.NotifyItemList of the slot,
    // ss2c.NotifyCharModification.
    static void ReqItemSell(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte group;
        ushort index, itemCount;
        uint itemIdx;
        bin.Get_(out group);
        bin.Get_(out index);
        bin.Get_(out itemIdx);
        bin.Get_(out itemCount);
        ServerItem item = character.Items.Find(it => it.SlotIdx == index);
        XmlElement row = Row(ref s_Item, "Item.xml", "Item", itemIdx);
        if (item == null || row == null || item.ItemTypeIdx != itemIdx || itemCount == 0 || item.Amount < itemCount)
            return;
        item.Amount -= itemCount;
        character.Items.RemoveAll(it => it.Amount == 0);
        character.Copper += (ulong)itemCount * Attr(row, "Sell_Value");
        client.Reply(ItemList(new List<ServerItem> { item }));
        client.Reply(ShopHandlers.MoneyModification(character));
    }

    // ss2c.NotifyItemList of some slots, in the layout of ItemHandlers' whole bag.
    static byte[] ItemList(List<ServerItem> items)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_ITEM_LIST);
        ba.Put((byte)ItemGroupID.BAG);
        ba.Put((byte)0);
        ba.Put((ushort)items.Count);
        foreach (ServerItem item in items)
        {
            ba.Put(item.SlotIdx);
            ba.Put(item.ItemTypeIdx);
            ba.Put(item.Amount);
            ba.Put(item.ItemFlag);
            ba.Put(item.Exp);
        }
        return ServerPacket.End(ba);
    }

    static void Result(GameClient client, byte error, uint itemTypeIdx, uint itemCount)
    {
        ByteArray ba = ServerPacket.Begin((uint)GameEvent.WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT);
        ba.Put((byte)ItemAction.ITEM_ACTION_HANDCRAFT);
        ba.Put(error);
        if (error == 0)
        {
            ba.Put(itemTypeIdx);
            ba.Put(itemCount);
        }
        client.Reply(ServerPacket.End(ba));
    }

    static XmlElement Row(ref Dictionary<uint, XmlElement> table, string file, string root, uint id)
    {
        if (table == null)
        {
            table = new Dictionary<uint, XmlElement>();
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(UnityEngine.Resources.Folder, file));
            foreach (XmlNode node in doc.SelectSingleNode(root).ChildNodes)
            {
                XmlElement row = node as XmlElement;
                if (row != null)
                    table[XmlConvert.ToUInt32(row.GetAttribute("ID"))] = row;
            }
        }
        XmlElement result;
        table.TryGetValue(id, out result);
        return result;
    }

    static uint Attr(XmlElement row, string name)
    {
        return XmlConvert.ToUInt32(row.GetAttribute(name));
    }
}
