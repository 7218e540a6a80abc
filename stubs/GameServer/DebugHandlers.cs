// Stand-in for the game's server: the debug command of the debug tools (UIDebug), c2ss.DebugCommand { ushort content_len,
// content (content_len bytes, 0-terminated) }. "mod,<UnitModType>,<n>" sets that value of the character, for the values
// this server keeps (diamonds, coins, energy, cups; VIPPoint sets the VIP level, answered as Type_VIP), and answers
// ss2c.NotifyCharModification with it, as any change of it does. Other commands and values are not kept: nothing is
// answered. The debug tools' item command, c2ss.ItemCreate { byte group, ushort index (255: any slot), uint item_type,
// uint count }: the items go into the bag (onto the stack of that item, else the first free slot) -> ss2c.NotifyItemList
// of that slot.
using System;
using System.Text;
using Net;
using zenvodor.app.unit;
using zenvodor.protocol;

public static class DebugHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_DEBUG_COMMAND, ReqDebugCommand);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_CREATE, ReqItemCreate);
    }

    static void ReqItemCreate(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte group;
        ushort index;
        uint itemType, count;
        bin.Get_(out group);
        bin.Get_(out index);
        bin.Get_(out itemType);
        bin.Get_(out count);
        if (group != (byte)zenvodor.app.item.ItemGroupID.BAG || count == 0)
            return;
        ShopHandlers.AddItem(character, itemType, count);
        client.Reply(ItemGirlHandlers.ItemList(new System.Collections.Generic.List<ServerItem> { character.Items.Find(it => it.ItemTypeIdx == itemType) }));
    }

    static void ReqDebugCommand(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ushort length;
        bin.Get_(out length);
        string[] command = Encoding.UTF8.GetString(bin.GetByteArray_(length)).TrimEnd('\0').Split(',');
        int type;
        ulong value;
        if (command.Length != 3 || command[0] != "mod" || !int.TryParse(command[1], out type) || !ulong.TryParse(command[2], out value))
            return;

        ByteArray mod = new ByteArray();
        mod.Put((ushort)type);
        switch ((UnitModType)type)
        {
            case UnitModType.Type_Gold:
                character.Gold = value;
                mod.Put((byte)4);
                mod.Put((uint)value);
                break;
            case UnitModType.Type_Copper:
                character.Copper = value;
                character.MaxCopper = Math.Max(character.MaxCopper, value);
                mod.Put((byte)8);
                mod.Put(value);
                break;
            case UnitModType.Type_Physical:
                character.Physical = (byte)value;
                mod.Put((byte)1);
                mod.Put((byte)value);
                break;
            case UnitModType.VIPPoint:
                character.VipLevel = (byte)value;
                mod = new ByteArray();
                mod.Put((ushort)UnitModType.Type_VIP);
                mod.Put((byte)1);
                mod.Put((byte)value);
                break;
            case UnitModType.Type_Cup:
                character.Cup = (uint)value;
                mod.Put((byte)4);
                mod.Put((uint)value);
                break;
            default:
                return;
        }
        byte[] body = mod.GetData();
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + body.Length));
        ba.Put((ushort)1);
        ba.Put(body);
        client.Reply(ServerPacket.End(ba));
    }
}
