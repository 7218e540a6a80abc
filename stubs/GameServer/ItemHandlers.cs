// Stand-in for the game's server: the item bag, in the layouts that the game's c2ss/ss2c classes write and read: the
// bag's list; an item used from the bag (its Item.xml Function_Type/Function_Value pairs: an attribute, ResourceType 3
// diamonds, 4 coins, 10 energy, and its amount); a car part (Item.xml MainType 2, its SubType the car's part slot + 1)
// fitted from the bag onto a car and taken off it again (for its SubUnit.xml Remoce_ID/Remoce_Value); a fitted (or bag)
// part levelled by feeding it parts from the bag (their ITEM_FUN_TYPE_SWALLOW_UP_EXP experience, for DataSet.xml's
// SubUnit/ExpGold coins per experience; SubUnit.xml LevelUp_EXP takes it to its NextID).
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;
using zenvodor.app.item;
using zenvodor.app.unit;
using zenvodor.protocol;

public static class ItemHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_QUERYBAG, ReqQueryItemBag);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_USE, ReqItemUse);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_EQUIP, ReqItemEquip);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_UNEQUIP, ReqItemUnequip);
        server.Handle(zenvodor.protocol.c2ss.kMSGIDX_REQ_ITEM_COMPOSE, ReqItemCompose);
    }

    // c2ss.ItemUse { byte group, ushort slot_id, ushort count, UseDstObject { byte dst_type, ulong dst_idx } }: the
    // count taken from the slot and its effects credited count times -> ss2c.NotifyCharModification, ss2c.NotifyItemList
    // of the slot, ss2c.RepItemOperationResult (AMOUNT_UPDATE of the slot) and ss2c.RepChestEffectList { ushort amount,
    // { byte effect_type (the attribute), uint effect_value } }.
    static void ReqItemUse(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte group;
        ushort slot, count;
        bin.Get_(out group);
        bin.Get_(out slot);
        bin.Get_(out count);
        ServerItem item = character.Items.Find(i => i.SlotIdx == slot);
        XmlElement row = item == null ? null : GarageHandlers.Row("Item", "ID", item.ItemTypeIdx.ToString());
        if (row == null || count == 0 || item.Amount < count || row.GetAttribute("Function_Type").Length == 0)
            return;
        string[] types = row.GetAttribute("Function_Type").Split('|');
        string[] values = row.GetAttribute("Function_Value").Split('|');
        ByteArray mods = new ByteArray();
        ByteArray effects = new ByteArray();
        for (int i = 0; i < types.Length && i < values.Length; ++i)
        {
            uint value = uint.Parse(values[i]) * count;
            mods.Put((ushort)Credit(character, (ResourceType)uint.Parse(types[i]), value));
            if ((ResourceType)uint.Parse(types[i]) == ResourceType.Power)
            {
                mods.Put((byte)1);
                mods.Put((byte)character.Physical);
            }
            else
            {
                mods.Put((byte)8);
                mods.Put((ResourceType)uint.Parse(types[i]) == ResourceType.Diamond ? character.Gold : character.Copper);
            }
            effects.Put(byte.Parse(types[i]));
            effects.Put(value);
        }
        item.Amount -= count;
        if (item.Amount == 0)
            character.Items.Remove(item);

        byte[] body = mods.GetData();
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + body.Length));
        ba.Put((ushort)types.Length);
        ba.Put(body);
        client.Reply(ServerPacket.End(ba));
        client.Reply(ItemGirlHandlers.ItemList(new List<ServerItem> { item }));
        UnitID player = new UnitID();
        player.type = UnitType.UNIT_PLAYER;
        player.innerUnion.player.char_idx = character.CharId;
        client.Reply(Operation(ItemOperationType.ITEM_OPERATION_TYPE_AMOUNT_UPDATE, player, (ItemGroupID)group, item.SlotIdx, item.ItemTypeIdx, item.Amount, 0));
        ByteArray list = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CHEST_EFFECT_LIST);
        list.Put((ushort)types.Length);
        list.Put(effects.GetData());
        client.Reply(ServerPacket.End(list));
    }

    // Adds an attribute's amount to the character; returns its UnitModType.
    static UnitModType Credit(ServerCharacter character, ResourceType type, uint value)
    {
        switch (type)
        {
            case ResourceType.Power:
                character.Physical += value;
                return UnitModType.Type_Physical;
            case ResourceType.Diamond:
                character.Gold += value;
                return UnitModType.Type_Gold;
            default:
                character.Copper += value;
                if (character.Copper > character.MaxCopper)
                    character.MaxCopper = character.Copper;
                return UnitModType.Type_Copper;
        }
    }

    // { UnitID src_unit_id, byte scr_group, ushort scr_index, UnitID dst_unit_id, byte dst_group, ushort dst_index }, the
    // layout of c2ss.ItemEquip and c2ss.ItemUnladeEquip.
    static void ReadMove(ByteArray bin, out UnitID src, out ushort srcIndex, out UnitID dst, out ushort dstIndex)
    {
        byte group;
        src = new UnitID();
        dst = new UnitID();
        src.FromBin(bin);
        bin.Get_(out group);
        bin.Get_(out srcIndex);
        dst.FromBin(bin);
        bin.Get_(out group);
        bin.Get_(out dstIndex);
    }

    // c2ss.ItemEquip { UnitID src_unit_id, byte scr_group, ushort scr_index, UnitID dst_unit_id, byte dst_group,
    // ushort dst_index }: one part of the bag's slot onto the car's part slot (a part there goes back to the bag) ->
    // ss2c.NotifyItemList of the bag's slots, ss2c.RepItemOperationResult (ADD_ITEM of the car's part slot).
    static void ReqItemEquip(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        UnitID src, dst;
        ushort srcIndex, dstIndex;
        ReadMove(bin, out src, out srcIndex, out dst, out dstIndex);
        ServerItem item = character.Items.Find(i => i.SlotIdx == srcIndex);
        ServerCar car = character.Cars.Find(c => c.CarIdx == dst.innerUnion.car.car_idx);
        XmlElement row = item == null ? null : GarageHandlers.Row("Item", "ID", item.ItemTypeIdx.ToString());
        if (car == null || row == null || row.GetAttribute("MainType") != ((int)ItemType.ItemType_CARPART).ToString()
            || row.GetAttribute("SubType") != (dstIndex + 1).ToString() || dstIndex >= car.PartTypes.Length)
            return;
        List<ServerItem> changed = new List<ServerItem> { item };
        if (car.PartTypes[dstIndex] != 0)
        {
            ShopHandlers.AddItem(character, car.PartTypes[dstIndex], 1);
            changed.Add(character.Items.Find(i => i.ItemTypeIdx == car.PartTypes[dstIndex]));
        }
        car.PartTypes[dstIndex] = item.ItemTypeIdx;
        car.PartExps[dstIndex] = item.Exp;
        item.Amount--;
        if (item.Amount == 0)
            character.Items.Remove(item);
        client.Reply(ItemGirlHandlers.ItemList(changed));
        client.Reply(Operation(ItemOperationType.ITEM_OPERATION_TYPE_ADD_ITEM, dst, ItemGroupID.IGI_2_CAR_PART, dstIndex, car.PartTypes[dstIndex], 1, car.PartExps[dstIndex]));
    }

    // c2ss.ItemUnladeEquip { UnitID src_unit_id (the car), byte scr_group, ushort scr_index (its part slot), UnitID
    // dst_unit_id, byte dst_group, ushort dst_index (a free bag slot) }: the part back into the bag for its removal cost
    // -> ss2c.NotifyCharModification, ss2c.NotifyItemList of the bag's slot, ss2c.RepItemOperationResult (AMOUNT_UPDATE
    // of the car's part slot to none).
    static void ReqItemUnequip(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        UnitID src, dst;
        ushort srcIndex, dstIndex;
        ReadMove(bin, out src, out srcIndex, out dst, out dstIndex);
        ServerCar car = character.Cars.Find(c => c.CarIdx == src.innerUnion.car.car_idx);
        if (car == null || srcIndex >= car.PartTypes.Length || car.PartTypes[srcIndex] == 0
            || character.Items.Exists(i => i.SlotIdx == dstIndex))
            return;
        XmlElement unit = GarageHandlers.Row("SubUnit", "ID", car.PartTypes[srcIndex].ToString());
        ResourceType costType = (ResourceType)uint.Parse(unit.GetAttribute("Remoce_ID"));
        ulong cost = ulong.Parse(unit.GetAttribute("Remoce_Value"));
        if ((costType == ResourceType.Diamond ? character.Gold : character.Copper) < cost)
            return;
        if (costType == ResourceType.Diamond)
            character.Gold -= cost;
        else
            character.Copper -= cost;
        ServerItem item = new ServerItem { SlotIdx = dstIndex, ItemTypeIdx = car.PartTypes[srcIndex], Amount = 1, Exp = car.PartExps[srcIndex] };
        character.Items.Add(item);
        car.PartTypes[srcIndex] = 0;
        car.PartExps[srcIndex] = 0;
        client.Reply(ShopHandlers.MoneyModification(character));
        client.Reply(ItemGirlHandlers.ItemList(new List<ServerItem> { item }));
        client.Reply(Operation(ItemOperationType.ITEM_OPERATION_TYPE_AMOUNT_UPDATE, src, ItemGroupID.IGI_2_CAR_PART, srcIndex, item.ItemTypeIdx, 0, 0));
    }

    // c2ss.ItemCompose { byte levelup_type, UnitID unit_id, byte group, ushort index, ushort count,
    // PartsCompostElem[count] { byte consume_part_group_idx, ushort consume_part_slot_idx, ushort count } }, sent (as
    // kMSGIDX_REQ_ITEM_COMPOSE) by the part upgrade screen for a car's fitted part (or, opened from the pack, a bag part:
    // UNIT_PLAYER, its bag slot, which may feed the rest of its own stack) by experience: the fed parts leave the
    // bag, their experience costs its coins and raises the part, a part past its LevelUp_EXP becomes its NextID ->
    // ss2c.NotifyCharModification, ss2c.NotifyItemList of the fed slots (and the bag part's), ss2c.RepItemOperationResult
    // (DATA_CHANGE of the car's part slot or the bag slot).
    static void ReqItemCompose(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte levelUpType, group;
        ushort index, count;
        UnitID unit = new UnitID();
        bin.Get_(out levelUpType);
        unit.FromBin(bin);
        bin.Get_(out group);
        bin.Get_(out index);
        bin.Get_(out count);
        List<ServerItem> fed = new List<ServerItem>();
        List<ushort> amounts = new List<ushort>();
        uint exp = 0;
        for (int i = 0; i < count; ++i)
        {
            byte consumeGroup;
            ushort slot, amount;
            bin.Get_(out consumeGroup);
            bin.Get_(out slot);
            bin.Get_(out amount);
            ServerItem item = character.Items.Find(it => it.SlotIdx == slot);
            if (item == null || item.Amount < amount || fed.Contains(item))
                return;
            fed.Add(item);
            amounts.Add(amount);
            exp += GarageHandlers.MaterialWorth(item.ItemTypeIdx) * amount;
        }
        ServerCar car = character.Cars.Find(c => c.CarIdx == unit.innerUnion.car.car_idx);
        ServerItem bagPart = unit.type == UnitType.UNIT_PLAYER ? character.Items.Find(it => it.SlotIdx == index) : null;
        string[] expGold = Setting("DataSet/SubUnit/ExpGold").Split('_');
        ulong cost = exp * ulong.Parse(expGold[1]);
        if ((PartActionTypeLevelUpType)levelUpType != PartActionTypeLevelUpType.PTLUT_EXP || (bagPart == null && (unit.type != UnitType.UNIT_CAR
            || car == null || index >= car.PartTypes.Length || car.PartTypes[index] == 0)) || exp == 0 || character.Copper < cost
            || (bagPart != null && fed.Contains(bagPart) && bagPart.Amount <= amounts[fed.IndexOf(bagPart)]))
            return;
        character.Copper -= cost;
        for (int i = 0; i < fed.Count; ++i)
        {
            fed[i].Amount -= amounts[i];
            if (fed[i].Amount == 0)
                character.Items.Remove(fed[i]);
        }
        uint partType = bagPart != null ? bagPart.ItemTypeIdx : car.PartTypes[index];
        uint partExp = (bagPart != null ? bagPart.Exp : car.PartExps[index]) + exp;
        XmlElement part = GarageHandlers.Row("SubUnit", "ID", partType.ToString());
        while (part != null && part.GetAttribute("NextID") != "0" && partExp >= uint.Parse(part.GetAttribute("LevelUp_EXP")))
        {
            partExp -= uint.Parse(part.GetAttribute("LevelUp_EXP"));
            partType = uint.Parse(part.GetAttribute("NextID"));
            part = GarageHandlers.Row("SubUnit", "ID", partType.ToString());
        }
        if (bagPart != null)
        {
            bagPart.ItemTypeIdx = partType;
            bagPart.Exp = partExp;
            if (!fed.Contains(bagPart))
                fed.Add(bagPart);
        }
        else
        {
            car.PartTypes[index] = partType;
            car.PartExps[index] = partExp;
        }
        client.Reply(ShopHandlers.MoneyModification(character));
        client.Reply(ItemGirlHandlers.ItemList(fed));
        client.Reply(Operation(ItemOperationType.ITEM_OPERATION_TYPE_DATA_CHANGE, unit, bagPart != null ? (ItemGroupID)group : ItemGroupID.IGI_2_CAR_PART, index, partType,
            bagPart != null ? bagPart.Amount : (ushort)1, partExp));
    }

    // ss2c.RepItemOperationResult { byte action, ushort amount (1), elem of 27 bytes { byte op_type, UnitID, byte group,
    // ADD_ITEM / DATA_CHANGE: NotifyItemListElem { ushort slot_idx, uint item_type_idx, ushort amount, uint item_flag,
    // uint exp }; AMOUNT_UPDATE: { ushort slot, uint item_type_idx, ushort stackable_count } } }.
    static byte[] Operation(ItemOperationType type, UnitID unit, ItemGroupID group, ushort slot, uint itemType, ushort amount, uint exp)
    {
        ByteArray elem = new ByteArray();
        elem.Put((byte)type);
        elem.Put(unit.ToBin());
        elem.Put((byte)group);
        elem.Put(slot);
        elem.Put(itemType);
        elem.Put(amount);
        if (type != ItemOperationType.ITEM_OPERATION_TYPE_AMOUNT_UPDATE)
        {
            elem.Put((uint)0);
            elem.Put(exp);
        }
        byte[] data = elem.GetData();
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ITEM_OPERATION_RESULT);
        ba.Put((byte)ItemAction.ITEM_ACTION_NONE);
        ba.Put((ushort)1);
        ba.Put(data);
        ba.appendMargin((byte)(27 - data.Length));
        return ServerPacket.End(ba);
    }

    // A value of Resources/DataSet.xml by its path.
    internal static string Setting(string path)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(UnityEngine.Resources.Folder, "DataSet.xml"));
        return doc.SelectSingleNode(path).InnerText;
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
