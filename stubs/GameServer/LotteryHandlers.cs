// Stand-in for the game's server: the treasure hunt (夺宝), in the layouts that the game's c2ss/ss2c classes write and
// read. A draw rolls a die from the world's seeded generator and moves the character along the board
// (Resources/Indiana.xml, the table the client reads too); the cell's prize is added (a car only if the character has
// none of it); past the last cell the car goes back to the start. The free draws and the diamond price come from
// Resources/DataSet.xml (FreeLimit, IndianaDiamond).
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;
using zenvodor.app.treasure;
using zenvodor.protocol;

public static class LotteryHandlers
{
    // LotteryConfigInfo.Item_Type: 0 an attribute (Item_ID 3 diamonds, 4 coins), 1 a car, 3 an item.
    const uint PrizeCar = 1;

    static List<XmlElement> s_Board;
    static uint s_FreeLimit;
    static uint s_DiamondCost;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_GET_TREASURE, ReqOpenIndiana);
    }

    static void Load()
    {
        if (s_Board != null)
            return;
        s_Board = new List<XmlElement>();
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(UnityEngine.Resources.Folder, "Indiana.xml"));
        foreach (XmlNode node in doc.SelectSingleNode("Indiana").ChildNodes)
        {
            XmlElement row = node as XmlElement;
            if (row != null)
                s_Board.Add(row);
        }
        XmlDocument set = new XmlDocument();
        set.Load(Path.Combine(UnityEngine.Resources.Folder, "DataSet.xml"));
        s_FreeLimit = XmlConvert.ToUInt32(set.SelectSingleNode("DataSet/Indiana/FreeLimit").InnerText);
        s_DiamondCost = XmlConvert.ToUInt32(set.SelectSingleNode("DataSet/Indiana/IndianaDiamond").InnerText);
    }

    // c2ss.ReqOpenIndiana { byte type (TreasureModeType) } -> the prize's changes, ss2c.RepTreasureResult
    // { byte result_type, ushort lattice_index (the cell reached, 0-based) }, then the step and free-draw counts.
    // A draw the character may not make (no free draw left, too few diamonds, another mode) gets no answer.
    static void ReqOpenIndiana(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte type;
        bin.Get_(out type);
        Load();

        if ((TreasureModeType)type == TreasureModeType.TREASURE_MODE_FREE_COPPER)
        {
            if (character.TreasureFreeCount >= s_FreeLimit)
                return;
            character.TreasureFreeCount++;
        }
        else if ((TreasureModeType)type == TreasureModeType.TREASURE_MODE_DIAMOND)
        {
            if (character.Gold < s_DiamondCost)
                return;
            character.Gold -= s_DiamondCost;
        }
        else
        {
            return;
        }

        int last = s_Board.Count - 1;
        int dice;
        lock (client.World.Random)
            dice = client.World.Random.Next(1, 7);
        ushort cell = (ushort)System.Math.Min(character.TreasureStep + dice, last);

        XmlElement row = s_Board[cell];
        uint itemType = XmlConvert.ToUInt32(row.GetAttribute("Item_Type"));
        uint itemId = XmlConvert.ToUInt32(row.GetAttribute("Item_ID"));
        uint itemValue = XmlConvert.ToUInt32(row.GetAttribute("Item_Value"));
        // a car already in the garage is not given again (UILotteryCar says so); a new one's car list follows the result
        bool newCar = itemType == PrizeCar && itemId != 0 && !character.Cars.Exists(c => c.TemplateIdx == itemId);
        if (newCar)
            character.Cars.Add(client.World.NewCar(itemId));
        else if (itemId != 0 && itemType != PrizeCar)
            ShopHandlers.Gain(client, itemId, itemValue);
        client.Reply(ShopHandlers.MoneyModification(character));

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_TREASURE_RESULT);
        ba.Put((byte)0);
        ba.Put(cell);
        client.Reply(ServerPacket.End(ba));
        if (newCar)
        {
            client.Reply(CarHandlers.RaceCarList(character));
            ActivityHandlers.OnCarsChanged(client);
        }

        character.TreasureStep = cell == last ? (ushort)0 : cell;
        client.Reply(TreasureModification(character));
    }

    // ss2c.NotifyCharModification with the treasure step (ushort) and the free draws used (ushort).
    static byte[] TreasureModification(ServerCharacter character)
    {
        ByteArray mods = new ByteArray();
        mods.Put((ushort)zenvodor.app.unit.UnitModType.Field_Treasure_Free_Count);
        mods.Put((byte)2);
        mods.Put(character.TreasureFreeCount);
        mods.Put((ushort)zenvodor.app.unit.UnitModType.Field_Treasure_Step_Count);
        mods.Put((byte)2);
        mods.Put(character.TreasureStep);
        byte[] buffer = mods.GetData();

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + buffer.Length));
        ba.Put((ushort)2);
        ba.Put(buffer);
        return ServerPacket.End(ba);
    }
}
