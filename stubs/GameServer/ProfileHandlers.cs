// Stand-in for the game's server: the profile (raising a driving skill and choosing the level used in races, the
// signature, a new name), in the layouts that the game's c2ss/ss2c classes write and read. A skill's cost comes from
// Resources/Driver.xml, a name's from DataSet.xml's PlayerName/Change (the tables the client reads too).
using System.IO;
using System.Xml;
using Net;
using zenvodor.app.unit;
using zenvodor.protocol;

public static class ProfileHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_DRIVE_LEVEL, ReqDriveLevel);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_SIGN_NAME_SETTINGS, ReqSignName);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_CHANE_NAME, ReqChangeName);
    }

    // c2ss.ReqDriveLevel { byte opt_type, byte drive_type, byte level } -> ss2c.RepDriveResult { byte opt_type,
    // byte drive_type, byte result (0 done), ushort level }. DLOT_UPGRADE raises the skill to level (its next one) for the
    // coins its Driver.xml row (MainType = drive_type + 1, Level = the current one) costs: the money, the result, then the
    // character's field of that skill. DLOT_SET_DEFAULT chooses a level up to the skill's own for races.
    static void ReqDriveLevel(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte optType, driveType, level;
        bin.Get_(out optType);
        bin.Get_(out driveType);
        bin.Get_(out level);
        if (driveType >= character.DriveLevels.Length)
            return;

        bool done = false;
        if (optType == (byte)DriveLevelOptType.DLOT_UPGRADE)
        {
            XmlElement row = GarageHandlers.Row("Driver", "MainType,Level", (driveType + 1) + "," + character.DriveLevels[driveType]);
            ulong cost = row == null ? 0 : ulong.Parse(row.GetAttribute("UpgradeCost_Value"));
            if (row != null && row.GetAttribute("NextID") != "0" && level == character.DriveLevels[driveType] + 1 && character.Copper >= cost)
            {
                character.Copper -= cost;
                character.DriveLevels[driveType] = level;
                client.Reply(ShopHandlers.MoneyModification(character));
                done = true;
            }
        }
        else if (optType == (byte)DriveLevelOptType.DLOT_SET_DEFAULT && level <= character.DriveLevels[driveType])
        {
            character.SelectDriveLevels[driveType] = level;
            done = true;
        }

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_DRIVE_RESULT);
        ba.Put(optType);
        ba.Put(driveType);
        ba.Put((byte)(done ? 0 : 1));     // result: DriveResultType.DRT_SUCCESS when done
        ba.Put((ushort)(optType == (byte)DriveLevelOptType.DLOT_UPGRADE ? character.DriveLevels[driveType] : level));
        client.Reply(ServerPacket.End(ba));
        if (done && optType == (byte)DriveLevelOptType.DLOT_UPGRADE)
            client.Reply(LevelModification(driveType, level));
    }

    // ss2c.NotifyCharModification (as ShopHandlers.MoneyModification) of one skill's level: UnitModType.Type_React
    // (32) .. Type_Ult_Jet (36) in DriveType's order, a byte each.
    static byte[] LevelModification(byte driveType, byte level)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + 4));
        ba.Put((ushort)1);
        ba.Put((ushort)(UnitModType.Type_React + driveType));
        ba.Put((byte)1);
        ba.Put(level);
        return ServerPacket.End(ba);
    }

    // c2ss.reqSignName { byte sign_name[91] } -> ss2c.repSignNameOpt { byte op_type (1 done) }.
    static void ReqSignName(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        character.SignName = bin.GetStringData(91);
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT);
        ba.Put((byte)1);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.reqChamgeName { byte name[25] } -> the money, then ss2c.repChangeNameOpt { byte op_type (1 done) }. The new
    // name costs DataSet.xml's PlayerName/Change ("<ResourceType>_<amount>": 3 diamonds, 4 coins); a name in use is refused.
    static void ReqChangeName(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        string name = bin.GetStringData(25);
        string[] cost = ItemHandlers.Setting("DataSet/PlayerName/Change").Split('_');
        ulong amount = ulong.Parse(cost[1]);
        bool diamonds = cost[0] == "3";
        bool done = name.Length > 0 && client.World.FindCharacterByName(name) == null
            && (diamonds ? character.Gold : character.Copper) >= amount;
        if (done)
        {
            if (diamonds)
                character.Gold -= amount;
            else
                character.Copper -= amount;
            character.Name = name;
            client.Reply(ShopHandlers.MoneyModification(character));
        }
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_NAME_OP_RESULT);
        ba.Put((byte)(done ? 1 : 0));
        client.Reply(ServerPacket.End(ba));
    }
}
