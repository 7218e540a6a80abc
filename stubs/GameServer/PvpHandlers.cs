// Stand-in for the game's server: the online (PVP) race. c2ss.ReqPvpAdd puts the player into the open room of that
// mode (a room holds 4 players in PvpModel.Multi, else 2, as the room screen counts them), and every member gets the
// room's list (ss2c.RepPvpGroupAdd). A full room becomes a match: ss2c.NotifyPvpCarInfoList (the same list, in the
// order that gives each car its position), and after the room screen's count-down ss2c.EnterScene with the
// online level (Instance.xml MainType ONLINE) and the Pvp rule. When all members have loaded it (c2ss.SceneResLoaded)
// they get ss2c.NotifyInstanceInfoUpdate RaceStart; c2ss.ReqSyncCarInfo is relayed as ss2c.RepInstanceCarInfo to the
// members at the positions its flag names; c2ss.ReqCalcPvpResult reports a finish: the first one tells the others
// ReadyToOver (their 8-second lose timer), and when all have finished or those 8 seconds are over, every member gets
// the result (RaceOver: the ranks by finish order, the unfinished left out; the winner gets the copper that PVPReward.xml
// gives for the mode and the car's quality). c2ss.ReqPvpQuit leaves the open room (ss2c.RepPvpGroupQuit to its members).
// c2ss.ReqInvitePvp, sent by the room's quit button while a two-player room still waits for its second player, leaves
// the room as ReqPvpQuit does, and the room is closed for the quitter: ss2c.RepPvpGroupQuit with quit_type Del (the
// screen's "match cancelled" tip) and ss2c.EnterScene with the scene 1000 (the room screen's "room closed": it hides).
// c2ss.ReqPing is answered at once (ss2c.RepPing): the grade screen measures the delay with it.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Net;
using zenvodor.app.scene;
using zenvodor.app.unit;

public static class PvpHandlers
{
    public class Member
    {
        public GameClient Client;
        public ServerCharacter Character;
        public ServerCar Car;
        public bool Loaded;
    }

    public class Match
    {
        public PvpModel Model;
        public uint SceneObj;
        public readonly List<Member> Members = new List<Member>();
        public bool Started;
        public readonly List<uint> Finished = new List<uint>();
        public bool Over;
        public Timer Timer;

        public int Size { get { return Model == PvpModel.Multi ? 4 : 2; } }
    }

    // UIOnlineRaceStartInterface's 5-second count-down once the room is full, and a second more: the room screen waits
    // for EnterScene only once its count-down is over (NoRepEnterScene), and one that comes earlier leaves it waiting.
    public const float CountDownSeconds = 6f;
    public const float LoseSeconds = 8f;            // GameSceneMainPVP's lose timer after the first finish

    static readonly List<Match> s_Open = new List<Match>();
    static readonly Dictionary<ServerCharacter, Match> s_MatchOf = new Dictionary<ServerCharacter, Match>();
    static uint s_NextSceneObj = 1;
    static uint s_Level;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_PING, (client, bin) => client.Reply(ServerPacket.End(ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_PING))));
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_PVP_ADD, (client, bin) => ReqPvpAdd(server, client, bin));
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_PVP_QUIT, ReqPvpQuit);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_INVITE_PVP, ReqInvitePvp);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_SYNC_CAR_INFO, ReqSyncCarInfo);
        server.Handle((ushort)EventWebEnum.kMSGIDX_CALC_PVP_RESULT, (client, bin) => ReqCalcPvpResult(server, client, bin));
        RequestHandler sceneLoaded = server.GetHandler((ushort)EventWebEnum.kMSGIDX_SCENE_RES_LOADED);
        server.Handle((ushort)EventWebEnum.kMSGIDX_SCENE_RES_LOADED, (client, bin) =>
        {
            sceneLoaded(client, bin);
            SceneResLoaded(client);
        });
    }

    // The match the character is in (open or started), for tests.
    public static Match MatchOf(ServerCharacter character)
    {
        Match match;
        s_MatchOf.TryGetValue(character, out match);
        return match;
    }

    static XmlDocument Load(string name)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(UnityEngine.Resources.Folder, name));
        return doc;
    }

    static uint Level()
    {
        if (s_Level == 0)
            s_Level = uint.Parse(((XmlElement)Load("Instance.xml").SelectSingleNode("//Instance[@MainType='ONLINE']")).GetAttribute("ID"));
        return s_Level;
    }

    // PVPReward.xml: MainType 2 for a room of more than two, else 1; SubType the car's quality (Car.xml).
    static uint Reward(Match match, ServerCar car)
    {
        string quality = ((XmlElement)Load("Car.xml").SelectSingleNode("Car/Car[@TypeId='" + car.TemplateIdx + "']")).GetAttribute("Quality");
        XmlElement reward = (XmlElement)Load("PVPReward.xml").SelectSingleNode("PVPReward/Info[@MainType='" + (match.Members.Count > 2 ? 2 : 1) + "' and @SubType='" + quality + "']");
        return reward == null ? 0 : uint.Parse(reward.GetAttribute("Reward_Value"));
    }

    // c2ss.ReqPvpAdd { byte model_type, uint car_idx (the car's template, as DataCarInfo.m_CarID) }.
    static void ReqPvpAdd(GameServer server, GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null || s_MatchOf.ContainsKey(character))
            return;
        byte model;
        uint carTemplate;
        bin.Get_(out model);
        bin.Get_(out carTemplate);
        ServerCar car = character.Cars.Find(c => c.TemplateIdx == carTemplate);
        if (car == null)
            return;
        Match match = s_Open.Find(m => m.Model == (PvpModel)model);
        if (match == null)
        {
            match = new Match { Model = (PvpModel)model };
            s_Open.Add(match);
        }
        match.Members.Add(new Member { Client = client, Character = character, Car = car });
        s_MatchOf[character] = match;

        byte[] group = PlayerList(EventWebEnum.kMSGIDX_REP_PVP_GROUP_ADD, match);
        foreach (Member member in match.Members)
            Send(client, member.Client, group);
        if (match.Members.Count < match.Size)
            return;

        s_Open.Remove(match);
        match.Started = true;
        match.SceneObj = s_NextSceneObj++;
        byte[] cars = PlayerList(EventWebEnum.kMSGIDX_NOTIFY_PVP_CAR_INFO, match);
        foreach (Member member in match.Members)
            Send(client, member.Client, cars);
        match.Timer = new Timer(state =>
        {
            lock (server.World)
                EnterRace(match);
        }, null, (int)(CountDownSeconds * 1000), Timeout.Infinite);
    }

    // ss2c.EnterScene { Location { uint scene_type_idx, uint scene_obj_idx }, CreateInstanceRule { byte sub_rule_type } }.
    static void EnterRace(Match match)
    {
        foreach (Member member in match.Members)
        {
            member.Character.SceneTypeIdx = Level();
            member.Character.SceneObjIdx = match.SceneObj;
            ByteArray scene = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
            scene.Put(Level());
            scene.Put(match.SceneObj);
            scene.Put((byte)InstanceRuleType.Pvp);
            member.Client.Push(ServerPacket.End(scene));
        }
    }

    // ss2c.RepPvpGroupAdd / ss2c.NotifyPvpCarInfoList { byte is_finish, ushort amount, { byte is_robot (0),
    // PvpPlayerCarInfo { uint char_idx, string[25] name, byte avatar_idx, uint reaction, control, drift,
    // injection_two, injection_ultimate levels, SRaceCarAIInfoClient { uint template_idx, uint[6] modules, uint[6] parts },
    // SRaceCarColorInfo (5 { byte, byte, uint }), BinLookCarGirlData { byte count } } } }.
    static byte[] PlayerList(EventWebEnum header, Match match)
    {
        ByteArray ba = ServerPacket.Begin((uint)header);
        ba.Put((byte)1);
        ba.Put((ushort)match.Members.Count);
        foreach (Member member in match.Members)
        {
            ServerCharacter c = member.Character;
            ba.Put((byte)0);
            ba.Put(c.CharId);
            ba.Put(c.Name, 25);
            ba.Put(c.PicId);
            for (int i = 0; i < 5; ++i)
                ba.Put((uint)1);
            ba.Put(member.Car.TemplateIdx);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < 5 ? member.Car.ModuleTypes[i] : 0u);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < 5 ? member.Car.PartTypes[i] : 0u);
            for (int i = 0; i < 5; ++i)
            {
                ba.Put(member.Car.Colors1[i]);
                ba.Put(member.Car.Colors2[i]);
                ba.Put(member.Car.AgeingTimes[i]);
            }
            ba.Put((byte)0);
        }
        return ServerPacket.End(ba);
    }

    // The requesting client's own answers go out with its reply; the others' are pushed.
    static void Send(GameClient requester, GameClient to, byte[] packet)
    {
        if (to == requester)
            to.Reply(packet);
        else
            to.Push((byte[])packet.Clone());
    }

    // c2ss.ReqPvpQuit (no fields) -> ss2c.RepPvpGroupQuit { uint char_idx, byte quit_type } to the room (the quitter too).
    static void ReqPvpQuit(GameClient client, ByteArray bin)
    {
        Quit(client, GroupOPType.OP_QUIT);
    }

    static bool Quit(GameClient client, GroupOPType ownQuitType)
    {
        Match match;
        if (client.Character == null || !s_MatchOf.TryGetValue(client.Character, out match) || match.Started)
            return false;
        foreach (Member member in match.Members)
        {
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_PVP_QUIT);
            ba.Put(client.Character.CharId);
            ba.Put((byte)(member.Client == client ? ownQuitType : GroupOPType.OP_QUIT));
            Send(client, member.Client, ServerPacket.End(ba));
        }
        match.Members.RemoveAll(m => m.Character == client.Character);
        s_MatchOf.Remove(client.Character);
        if (match.Members.Count == 0)
            s_Open.Remove(match);
        return true;
    }

    // c2ss.ReqInvitePvp (no fields) -> ss2c.RepPvpGroupQuit { uint char_idx, byte quit_type } (Del to the quitter, OP_QUIT
    // to the others), then ss2c.EnterScene { Location { uint 1000, uint 0 }, CreateInstanceRule { byte 0 } } to the quitter.
    static void ReqInvitePvp(GameClient client, ByteArray bin)
    {
        if (!Quit(client, GroupOPType.Del))
            return;
        ByteArray scene = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
        scene.Put((uint)1000);
        scene.Put((uint)0);
        scene.Put((byte)0);
        client.Reply(ServerPacket.End(scene));
    }

    // c2ss.SceneResLoaded in the match's level: when every member has loaded it, NotifyInstanceInfoUpdate RaceStart
    // { byte type } to all.
    static void SceneResLoaded(GameClient client)
    {
        Match match;
        if (client.Character == null || !s_MatchOf.TryGetValue(client.Character, out match) || !match.Started
            || client.Character.SceneObjIdx != match.SceneObj || client.Character.SceneTypeIdx != Level())
            return;
        match.Members.Find(m => m.Character == client.Character).Loaded = true;
        if (!match.Members.TrueForAll(m => m.Loaded))
            return;
        byte[] start = InstanceUpdate(InstanceEventType.InstanceEventType_RaceStart);
        foreach (Member member in match.Members)
            Send(client, member.Client, start);
    }

    static byte[] InstanceUpdate(InstanceEventType type)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_INSTANCE_UDPATE);
        ba.Put((byte)type);
        return ServerPacket.End(ba);
    }

    // c2ss.ReqSyncCarInfo { ClientPVPInfo pvp_info, ushort player_location_flag (bit n: the car at position n) }
    // -> ss2c.RepInstanceCarInfo { ClientPVPInfo } to those members.
    static void ReqSyncCarInfo(GameClient client, ByteArray bin)
    {
        Match match;
        if (client.Character == null || !s_MatchOf.TryGetValue(client.Character, out match) || !match.Started)
            return;
        ClientPVPInfo info = new ClientPVPInfo();
        info.FromBin(bin);
        ushort flag;
        bin.Get_(out flag);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_INSTANCE_CAR_INFO);
        ba.Put(info.ToBin());
        byte[] packet = ServerPacket.End(ba);
        for (int pos = 0; pos < match.Members.Count; ++pos)
            if ((flag & (1 << pos)) != 0 && match.Members[pos].Client != client)
                match.Members[pos].Client.Push((byte[])packet.Clone());
    }

    // c2ss.ReqCalcPvpResult { uint char_idx }: that car has finished.
    static void ReqCalcPvpResult(GameServer server, GameClient client, ByteArray bin)
    {
        Match match;
        if (client.Character == null || !s_MatchOf.TryGetValue(client.Character, out match) || !match.Started || match.Over)
            return;
        uint charIdx;
        bin.Get_(out charIdx);
        if (!match.Members.Exists(m => m.Character.CharId == charIdx) || match.Finished.Contains(charIdx))
            return;
        match.Finished.Add(charIdx);
        if (match.Finished.Count == match.Members.Count)
        {
            Over(match);
            return;
        }
        if (match.Finished.Count > 1)
            return;
        byte[] ready = InstanceUpdate(InstanceEventType.InstanceEventType_ReadyToOver);
        foreach (Member member in match.Members)
            if (member.Character.CharId != charIdx)
                Send(client, member.Client, ready);
        match.Timer = new Timer(state =>
        {
            lock (server.World)
                if (!match.Over)
                    Over(match);
        }, null, (int)(LoseSeconds * 1000), Timeout.Infinite);
    }

    // NotifyInstanceInfoUpdate RaceOver (ET_ING_COMBAT_CALC) { byte type, NotifyInstanceInfoOver { uint[6] rank_list,
    // uint copper, uint honor } }, to each member with its own copper; the winner's money goes up.
    static void Over(Match match)
    {
        match.Over = true;
        foreach (Member member in match.Members)
        {
            uint copper = match.Finished[0] == member.Character.CharId ? Reward(match, member.Car) : 0;
            if (match.Finished[0] == member.Character.CharId)
                ActivityHandlers.AddActive(member.Client, zenvodor.app.activity.ActiveType.ACTIVE_TYPE_PVP_WIN, member.Client.Push);
            if (copper > 0)
            {
                member.Character.Copper += copper;
                member.Client.Push(ShopHandlers.MoneyModification(member.Character));
            }
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_INSTANCE_UDPATE);
            ba.Put((byte)InstanceEventType.InstanceEventType_RaceOver);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < match.Finished.Count ? match.Finished[i] : 0u);
            ba.Put(copper);
            ba.Put((uint)0);
            member.Client.Push(ServerPacket.End(ba));
            s_MatchOf.Remove(member.Character);
        }
    }
}
