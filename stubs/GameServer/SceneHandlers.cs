// Stand-in for the game's server: the scene. After c2ss.SceneResLoaded, and after ss2c.EnterScene on a login (the client
// asks for nothing on a normal login, NetGameFlow sends SceneResLoaded only on a reconnect), it sends what a client waits for before its
// main scene is ready (the item bag, the car girl list, the competition list); c2ss.ReqTransfer to a level takes
// one energy (going back to the main scene, GlobalCacheValueManager.MainUISceneId, takes none), tells the client its energy
// and answers ss2c.EnterScene with that level.
using Net;
using zenvodor.protocol;

public static class SceneHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_SCENE_RES_LOADED, (client, bin) => SceneResLoaded(server, client));
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_TRANSFER, ReqTransfer);
    }

    // c2ss.SceneResLoaded (no fields) -> the bag (as for c2ss.ReqQueryItemBag), ss2c.NotifyCarGirlList
    // (ItemGirlHandlers.GirlList), ss2c.RepActivityOpenInitList and ss2c.NotifyPlayerCompetitionList (CompetitionHandlers,
    // ChallengeHandlers.SendLists, with the daily reward race's activity).
    internal static void SceneResLoaded(GameServer server, GameClient client)
    {
        if (client.Character == null)
            return;
        server.GetHandler((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_QUERYBAG)(client, null);

        client.Reply(ItemGirlHandlers.GirlList(client.Character));

        client.Reply(CompetitionHandlers.ActivityList());
        client.Reply(CompetitionHandlers.CompetitionList(client));
        ChallengeHandlers.SendLists(client);
    }

    // c2ss.ReqTransfer { uint dst_scene_type_idx, ulong dst_scene_obj_idx, bool is_backup, EnterInstanceCondition }
    // -> one energy taken (ss2c.NotifyCharModification), ss2c.EnterScene { uint scene_type_idx, uint scene_obj_idx, byte sub_rule_type }.
    static void ReqTransfer(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        uint level;
        ulong obj;
        bin.Get_(out level);
        bin.Get_(out obj);
        if (level != GlobalCacheValueManager.MainUISceneId)
        {
            if (character.Physical < 1 || !CompetitionHandlers.OnEnter(client, level) || !ChallengeHandlers.OnEnter(client, level))
                return;
            character.Physical -= 1;
            client.Reply(PhysicalModification(character));
        }
        character.SceneTypeIdx = level;
        character.SceneObjIdx = (uint)obj;

        ByteArray scene = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
        scene.Put(character.SceneTypeIdx);
        scene.Put(character.SceneObjIdx);
        scene.Put((byte)0);     // CreateInstanceRule.sub_rule_type
        client.Reply(ServerPacket.End(scene));
    }

    // ss2c.NotifyCharModification { ushort length (whole packet), ushort mod_count, mods { ushort UnitModType, byte size,
    // value } }: the energy (one byte), as DataUserInfo reads it.
    static byte[] PhysicalModification(ServerCharacter character)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + 2 + 1 + 1));
        ba.Put((ushort)1);
        ba.Put((ushort)zenvodor.app.unit.UnitModType.Type_Physical);
        ba.Put((byte)1);
        ba.Put((byte)character.Physical);
        return ServerPacket.End(ba);
    }
}
