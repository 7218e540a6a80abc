// Stand-in for the game's server: the shop (buying with in-game money), in the layouts that the game's c2ss/ss2c
// classes write and read. Prices come from the shop table the client reads too (Resources/ShopExchangeRule.xml); energy
// bought for diamonds comes in the amount of Resources/DataSet.xml's Energy/EnergyBuying; a VIP level's reward is its
// Resources/VIP.xml Reward.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;
using zenvodor.protocol;

public static class ShopHandlers
{
    // ResourceType (client): 3 diamonds (the character's Gold), 4 coins (Copper); a car is gained with type 5 and its TypeId.
    const uint ResDiamond = 3;
    const uint ResCoin = 4;
    const uint ResCar = 5;

    static Dictionary<uint, XmlElement> s_Shop;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_MALL_BUY_TYPE, ReqMallBuy);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_BUY_PHYSICAL, ReqBuyPhysical);
        server.Handle(zenvodor.protocol.c2ss.kMSGIDX_REQ_RECEIVE_VIP_PRESENT, ReqReceiveVipPresent);
    }

    static XmlElement ShopRow(uint id)
    {
        if (s_Shop == null)
        {
            s_Shop = new Dictionary<uint, XmlElement>();
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(UnityEngine.Resources.Folder, "ShopExchangeRule.xml"));
            foreach (XmlNode node in doc.SelectSingleNode("ShopExchangeRule").ChildNodes)
            {
                XmlElement row = node as XmlElement;
                if (row != null)
                    s_Shop[XmlConvert.ToUInt32(row.GetAttribute("ID"))] = row;
            }
        }
        XmlElement result;
        s_Shop.TryGetValue(id, out result);
        return result;
    }

    static uint Attr(XmlElement row, string name)
    {
        return XmlConvert.ToUInt32(row.GetAttribute(name));
    }

    // c2ss.ShopBuyObject { byte type (CommodityMainType), uint object_idx, byte num }; the shop row is type * 1000 + object_idx
    // (ShopDataManager.reqBuy). Answers: the money and bag/car changes, then ss2c.ShopHandleResult { byte shop_type,
    // byte sub_type, uint spread, byte itemCount, byte err_type (ShopError) }.
    static void ReqMallBuy(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte type;
        uint objectIdx;
        byte num;
        bin.Get_(out type);
        bin.Get_(out objectIdx);
        bin.Get_(out num);

        XmlElement row = ShopRow(type * 1000u + objectIdx);
        zenvodor.app.shop.ShopError err = zenvodor.app.shop.ShopError.EME_SUCCESS;
        if (row == null || num == 0)
        {
            err = zenvodor.app.shop.ShopError.SHOP_ERROR_ITEM_CANT_BUY;
        }
        else
        {
            uint buyType = Attr(row, "Buy_Resource_Type");
            ulong cost = (ulong)Attr(row, "Buy_Resource_Value") * num;
            if (buyType != ResDiamond && buyType != ResCoin)
                err = zenvodor.app.shop.ShopError.SHOP_ERROR_ITEM_CANT_BUY;   // real money goes through the billing, not here
            else if ((buyType == ResDiamond ? character.Gold : character.Copper) < cost)
                err = zenvodor.app.shop.ShopError.SHOP_ERROR_DIAMOND_NOT_ENOUGH;
            else
            {
                if (buyType == ResDiamond)
                    character.Gold -= cost;
                else
                    character.Copper -= cost;
                Gain(client, Attr(row, "Gain_Resource_Type"), Attr(row, "Gain_Resource_Value") * num);
                client.Reply(MoneyModification(character));
            }
        }

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_MARKET_RESULT);
        ba.Put(type);
        ba.Put((byte)objectIdx);
        ba.Put((uint)0);
        ba.Put(num);
        ba.Put((byte)err);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.PhysicalBuyObject {} -> the energy shop's row (Exchange_Type 3, ShopType.Shop_Power, the first as
    // ShopDataManager.reqBuyPower takes it) priced at Buy_Resource_Value diamonds, doubled with each purchase
    // (buy_physical_count); paid, the character gets EnergyBuying energy: ss2c.NotifyCharModification (diamonds, energy,
    // purchases), then ss2c.PyhiscalOptResult { byte result (PyhiscalOptResultType) }: already full at EnergyBuying
    // energy (as the title bar's check), not enough diamonds, or done.
    static void ReqBuyPhysical(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ShopRow(0);     // reads the table
        XmlElement row = null;
        foreach (XmlElement r in s_Shop.Values)
            if (row == null && Attr(r, "Exchange_Type") == (uint)ShopType.Shop_Power)
                row = r;
        uint energy = XmlConvert.ToUInt32(ItemHandlers.Setting("DataSet/Energy/EnergyBuying"));
        ulong cost = (ulong)Attr(row, "Buy_Resource_Value") << character.BuyPhysicalCount;

        zenvodor.app.shop.PyhiscalOptResultType result = zenvodor.app.shop.PyhiscalOptResultType.PYHISCAL_OPT_SUCCESSFUL;
        if (character.Physical >= energy)
            result = zenvodor.app.shop.PyhiscalOptResultType.PYHISCAL_AREADY_FULL;
        else if (character.Gold < cost)
            result = zenvodor.app.shop.PyhiscalOptResultType.PYHISCAL_NOT_ENOUGH;
        else
        {
            character.Gold -= cost;
            character.Physical += energy;
            character.BuyPhysicalCount++;
            ByteArray mods = new ByteArray();
            mods.Put((ushort)zenvodor.app.unit.UnitModType.Type_Gold);
            mods.Put((byte)4);
            mods.Put((uint)character.Gold);
            mods.Put((ushort)zenvodor.app.unit.UnitModType.Type_Physical);
            mods.Put((byte)1);
            mods.Put((byte)character.Physical);
            mods.Put((ushort)zenvodor.app.unit.UnitModType.Field_Buy_Physical_Count);
            mods.Put((byte)2);
            mods.Put(character.BuyPhysicalCount);
            byte[] buffer = mods.GetData();
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
            ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + buffer.Length));
            ba.Put((ushort)3);
            ba.Put(buffer);
            client.Reply(ServerPacket.End(ba));
        }
        ByteArray answer = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_PYHSICAL_OPT_RESULT);
        answer.Put((byte)result);
        client.Reply(ServerPacket.End(answer));
    }

    // c2ss.ReqReceiveVIPPresent { ulong reward_flag } (1 << VIP level, sent by UIProfileNoble's draw under event 5121): a
    // level the character's VIP level has reached (0 for a player who never paid: every payment is unpaid) gives its
    // VIP.xml Reward ("钻石xN|金币xN": diamonds, coins) once. Answers ss2c.NotifyCharModification: the money when given,
    // and the drawn levels' flags (vip_forever_reward_flag).
    static void ReqReceiveVipPresent(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ulong flag;
        bin.Get_(out flag);
        foreach (XmlElement row in ActivityHandlers.Rows("VIP.xml", "VIP"))
        {
            uint level = Attr(row, "ID");
            if (level == 0 || flag != 1ul << (int)level || level > character.VipLevel || (character.VipRewardFlag & flag) != 0)
                continue;
            character.VipRewardFlag |= flag;
            foreach (string reward in row.GetAttribute("Reward").Split('|'))
            {
                string[] nameCount = reward.Split('x');
                Gain(client, nameCount[0] == "钻石" ? ResDiamond : ResCoin, uint.Parse(nameCount[1]));
            }
            client.Reply(MoneyModification(character));
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + 2 + 1 + 8));
        ba.Put((ushort)1);
        ba.Put((ushort)zenvodor.app.unit.UnitModType.Type_VIP_Forever_Reward_Flag);
        ba.Put((byte)8);
        ba.Put(character.VipRewardFlag);
        client.Reply(ServerPacket.End(ba));
    }

    public static void Gain(GameClient client, uint gainType, uint gainValue)
    {
        ServerCharacter character = client.Character;
        if (gainType == ResDiamond)
            character.Gold += gainValue;
        else if (gainType == ResCoin)
            character.Copper += gainValue;
        else if (gainType == ResCar)
        {
            character.Cars.Add(client.World.NewCar(gainValue));
            client.Reply(CarHandlers.RaceCarList(character));
            ActivityHandlers.OnCarsChanged(client);
        }
        else
        {
            AddItem(character, gainType, gainValue);
            client.Server.GetHandler((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_QUERYBAG)(client, null);
        }
    }

    // Adds to the stack of that item, or to the first free slot.
    public static void AddItem(ServerCharacter character, uint itemTypeIdx, uint amount)
    {
        foreach (ServerItem item in character.Items)
        {
            if (item.ItemTypeIdx == itemTypeIdx)
            {
                item.Amount = (ushort)(item.Amount + amount);
                return;
            }
        }
        ushort slot = 0;
        while (character.Items.Exists(i => i.SlotIdx == slot))
            ++slot;
        character.Items.Add(new ServerItem { SlotIdx = slot, ItemTypeIdx = itemTypeIdx, Amount = (ushort)amount });
    }

    // ss2c.NotifyCharModification { ushort length (whole packet), ushort mod_count, mods { ushort UnitModType, byte size,
    // value } }: the coins (ulong) and diamonds (uint), as DataUserInfo reads them.
    public static byte[] MoneyModification(ServerCharacter character)
    {
        ByteArray mods = new ByteArray();
        mods.Put((ushort)zenvodor.app.unit.UnitModType.Type_Copper);
        mods.Put((byte)8);
        mods.Put(character.Copper);
        mods.Put((ushort)zenvodor.app.unit.UnitModType.Type_Gold);
        mods.Put((byte)4);
        mods.Put((uint)character.Gold);
        byte[] buffer = mods.GetData();

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + buffer.Length));
        ba.Put((ushort)2);
        ba.Put(buffer);
        return ServerPacket.End(ba);
    }
}
