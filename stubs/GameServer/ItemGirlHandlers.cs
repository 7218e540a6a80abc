// Stand-in for the game's server: composing, selling and separating items, and the car girls, in the layouts that the game's
// c2ss/ss2c classes write and read. The compose rules are the client's table (Resources/Compose.xml), the sell prices
// Item.xml's Sell_Value, the girls' unlock, activation and level-up rules Model.xml's rows (one row a girl's level, its
// Id the girl's 4-digit main id and 2-digit level).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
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
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_OPEN_INDIANA, ReqItemSeparate);
        server.Handle(zenvodor.protocol.c2ss.kMSGIDX_REQ_SELECT_CAR_GIRL, ReqSelectCarGirl);
        server.Handle(zenvodor.protocol.c2ss.kMSGIDX_REQ_OPERATOR_CAR_GIRL, ReqOperatorCarGirl);
    }

    // A character's girls (main id -> girl) and the girl it takes along (a main id, 0 for none).
    public class ServerGirls
    {
        public uint Current;
        public readonly SortedDictionary<uint, ServerGirl> Girls = new SortedDictionary<uint, ServerGirl>();
    }

    public class ServerGirl
    {
        public uint MainId;
        public byte LockState;      // 0 locked (to be activated), 1 active
        public byte Level = 1;
        public uint Exp;
    }

    static readonly ConditionalWeakTable<ServerCharacter, ServerGirls> s_Girls = new ConditionalWeakTable<ServerCharacter, ServerGirls>();
    static Dictionary<uint, XmlElement> s_Model;

    public static ServerGirls Girls(ServerCharacter character)
    {
        return s_Girls.GetOrCreateValue(character);
    }

    // ss2c.NotifyCarGirlList (kGirlListInit) of the character's girls, after adding those it has unlocked.
    public static byte[] GirlList(ServerCharacter character)
    {
        Unlock(character);
        ServerGirls girls = Girls(character);
        return GirlList(girls, zenvodor.app.girl.OptResultType.kGirlListInit, new List<ServerGirl>(girls.Girls.Values));
    }

    // A race's result (ResultHandlers): the girls that it unlocks, as ss2c.NotifyCarGirlList (kGirlListAdd), which the
    // client announces (UINewGirlOpen).
    public static void OnRaceFinished(GameClient client)
    {
        List<ServerGirl> added = Unlock(client.Character);
        if (added.Count > 0)
            client.Reply(GirlList(Girls(client.Character), zenvodor.app.girl.OptResultType.kGirlListAdd, added));
    }

    // Adds the girls the character has unlocked and returns them: a girl's first level row names the level to pass
    // (UnlockInsID, with UnlockStar stars) and the girl (UnlockModelID, at that row's level) to have first. New girls
    // come locked.
    static List<ServerGirl> Unlock(ServerCharacter character)
    {
        ServerGirls girls = Girls(character);
        List<ServerGirl> added = new List<ServerGirl>();
        Model(0);
        foreach (XmlElement row in s_Model.Values)
        {
            uint mainId = MainId(row);
            if (Attr(row, "Level") != 1 || girls.Girls.ContainsKey(mainId))
                continue;
            if (ResultHandlers.Stars(character, Attr(row, "UnlockInsID")) < Attr(row, "UnlockStar"))
                continue;
            XmlElement before = Model(Attr(row, "UnlockModelID"));
            ServerGirl first;
            if (before != null && (!girls.Girls.TryGetValue(MainId(before), out first) || first.Level < Attr(before, "Level")))
                continue;
            girls.Girls[mainId] = new ServerGirl { MainId = mainId };
            added.Add(girls.Girls[mainId]);
        }
        return added;
    }

    // ss2c.NotifyCarGirlList { uint curr_girl_id, byte status, ushort amount, SCarGirlInfoClient { uint mainID,
    // byte lockState, byte level, uint exp, uint timeliness, ushort times, byte timeliness_type }[amount] }.
    static byte[] GirlList(ServerGirls girls, zenvodor.app.girl.OptResultType status, List<ServerGirl> list)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_CAR_GIRL_LIST);
        ba.Put(girls.Current);
        ba.Put((byte)status);
        ba.Put((ushort)list.Count);
        foreach (ServerGirl girl in list)
        {
            ba.Put(girl.MainId);
            ba.Put(girl.LockState);
            ba.Put(girl.Level);
            ba.Put(girl.Exp);
            ba.Put((uint)0);
            ba.Put((ushort)0);
            ba.Put((byte)0);
        }
        return ServerPacket.End(ba);
    }

    // c2ss.ReqSelectCarGirl { uint girl_id (a Model row's Id) }: an active girl of the character goes along.
    // -> ss2c.NotifyCarGirlList (kGirlListUpdate) with the new curr_girl_id.
    static void ReqSelectCarGirl(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        uint girlId;
        bin.Get_(out girlId);
        ServerGirls girls = Girls(character);
        ServerGirl girl;
        XmlElement row = Model(girlId);
        if (row == null || !girls.Girls.TryGetValue(MainId(row), out girl) || girl.LockState != 1)
        {
            OptResult(client, zenvodor.app.girl.ECarGirlOptResult.kResultErrorPara, 0);
            return;
        }
        girls.Current = girl.MainId;
        client.Reply(GirlList(girls, zenvodor.app.girl.OptResultType.kGirlListUpdate, new List<ServerGirl> { girl }));
    }

    // c2ss.ReqOperatorCarGirl { byte opt_type, uint girl_id (main id), byte group, ushort index, ushort rose_count }:
    // 1 activates a locked girl for her row's ActiveValue of its ActiveID item, 2 gives her rose_count of her next row's
    // LevelupID item (roses), one exp each; her next row's LevelupValue of exp takes her to that level. The items come
    // from the bag slot named. -> ss2c.NotifyItemList of the slot, ss2c.NotifyCarGirlList (kGirlListOpActive /
    // kGirlListOpLevel) of the girl, ss2c.NotifyCarGirlOptResult { byte result, uint new_girl_id }.
    static void ReqOperatorCarGirl(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte opt, group;
        uint girlId;
        ushort index, count;
        bin.Get_(out opt);
        bin.Get_(out girlId);
        bin.Get_(out group);
        bin.Get_(out index);
        bin.Get_(out count);
        ServerGirls girls = Girls(character);
        ServerGirl girl;
        if (!girls.Girls.TryGetValue(girlId, out girl))
        {
            OptResult(client, zenvodor.app.girl.ECarGirlOptResult.kResultErrorPara, 0);
            return;
        }
        XmlElement row = Model(girlId * 100 + girl.Level);
        XmlElement next = Model(Attr(row, "NextModelID"));
        uint itemId, amount;
        if (opt == 1 && girl.LockState != 1)
        {
            itemId = Attr(row, "ActiveID");
            amount = Attr(row, "ActiveValue");
        }
        else if (opt == 2 && girl.LockState == 1 && next != null && count > 0)
        {
            itemId = Attr(next, "LevelupID");
            amount = count;
        }
        else
        {
            OptResult(client, zenvodor.app.girl.ECarGirlOptResult.kResultErrorPara, 0);
            return;
        }
        ServerItem item = character.Items.Find(it => it.SlotIdx == index);
        if (item == null || item.ItemTypeIdx != itemId || item.Amount < amount)
        {
            OptResult(client, zenvodor.app.girl.ECarGirlOptResult.kResultDataBlockError, 0);
            return;
        }
        item.Amount -= (ushort)amount;
        character.Items.RemoveAll(it => it.Amount == 0);
        client.Reply(ItemList(new List<ServerItem> { item }));

        zenvodor.app.girl.ECarGirlOptResult result;
        zenvodor.app.girl.OptResultType status;
        if (opt == 1)
        {
            girl.LockState = 1;
            girls.Current = girl.MainId;
            result = zenvodor.app.girl.ECarGirlOptResult.kResultActive;
            status = zenvodor.app.girl.OptResultType.kGirlListOpActive;
        }
        else
        {
            girl.Exp += amount;
            result = zenvodor.app.girl.ECarGirlOptResult.kResultMaintain;
            while (next != null && girl.Exp >= Attr(next, "LevelupValue"))
            {
                girl.Exp -= Attr(next, "LevelupValue");
                girl.Level = (byte)Attr(next, "Level");
                next = Model(Attr(next, "NextModelID"));
                result = zenvodor.app.girl.ECarGirlOptResult.kResultLevelUp;
            }
            status = zenvodor.app.girl.OptResultType.kGirlListOpLevel;
        }
        client.Reply(GirlList(girls, status, new List<ServerGirl> { girl }));
        OptResult(client, result, girl.MainId);
    }

    static void OptResult(GameClient client, zenvodor.app.girl.ECarGirlOptResult result, uint girlId)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_CAR_GIRL_OPT_RESULT);
        ba.Put((byte)result);
        ba.Put(girlId);
        client.Reply(ServerPacket.End(ba));
    }

    // A Model.xml row by its Id (null for 0 or none); a girl's main id is its Id's first four digits.
    static XmlElement Model(uint id)
    {
        return Row(ref s_Model, "Model.xml", "Model", id, "Id");
    }

    static uint MainId(XmlElement row)
    {
        return XmlConvert.ToUInt32(row.GetAttribute("Id")) / 100;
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
    // ss2c.NotifyCharModification, ss2c.RepItemOperationResult.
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
        client.Reply(AmountUpdate(character, group, item));
    }

    // ss2c.RepItemOperationResult { byte action, ushort amount, elems of 27 bytes { byte op_type (AMOUNT_UPDATE),
    // UnitID { byte type (player), ulong idx }, byte group, ushort slot, uint item_type_idx, ushort stackable_count } }:
    // the bag's screen lists the items again.
    static byte[] AmountUpdate(ServerCharacter character, byte group, ServerItem item)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ITEM_OPERATION_RESULT);
        ba.Put((byte)ItemAction.ITEM_ACTION_NONE);
        ba.Put((ushort)1);
        ba.Put((byte)ItemOperationType.ITEM_OPERATION_TYPE_AMOUNT_UPDATE);
        ba.Put((byte)zenvodor.app.unit.UnitType.UNIT_PLAYER);
        ba.Put((ulong)character.CharId);
        ba.Put(group);
        ba.Put(item.SlotIdx);
        ba.Put(item.ItemTypeIdx);
        ba.Put(item.Amount);
        ba.appendMargin(8);
        return ServerPacket.End(ba);
    }

    // c2ss.ReqSeparate { uint rule_idx (the part's item id), byte group, ushort index } (its header is
    // kMSGIDX_REQ_OPEN_INDIANA), sent by the pack's info box for a part (Item.xml MainType 2): one part of the slot is
    // separated. Neither the code nor the data files say what separating gives, so it gives nothing: -> ss2c.NotifyItemList
    // of the slot, ss2c.RepItemOperationResult, ss2c.RepIndianaResultList { ushort amount (0) } (the pack's reward screen).
    static void ReqItemSeparate(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        uint itemIdx;
        byte group;
        ushort index;
        bin.Get_(out itemIdx);
        bin.Get_(out group);
        bin.Get_(out index);
        ServerItem item = character.Items.Find(it => it.SlotIdx == index);
        XmlElement row = Row(ref s_Item, "Item.xml", "Item", itemIdx);
        if (item == null || row == null || item.ItemTypeIdx != itemIdx || Attr(row, "MainType") != (uint)ItemType.ItemType_CARPART)
            return;
        item.Amount -= 1;
        character.Items.RemoveAll(it => it.Amount == 0);
        client.Reply(ItemList(new List<ServerItem> { item }));
        client.Reply(AmountUpdate(character, group, item));
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_INDIANA_RESULT);
        ba.Put((ushort)0);
        client.Reply(ServerPacket.End(ba));
    }

    // ss2c.NotifyItemList of some slots, in the layout of ItemHandlers' whole bag.
    internal static byte[] ItemList(List<ServerItem> items)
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
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT);
        ba.Put((byte)ItemAction.ITEM_ACTION_HANDCRAFT);
        ba.Put(error);
        if (error == 0)
        {
            ba.Put(itemTypeIdx);
            ba.Put(itemCount);
        }
        client.Reply(ServerPacket.End(ba));
    }

    static XmlElement Row(ref Dictionary<uint, XmlElement> table, string file, string root, uint id, string key = "ID")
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
                    table[XmlConvert.ToUInt32(row.GetAttribute(key))] = row;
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
