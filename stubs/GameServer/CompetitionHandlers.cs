// Stand-in for the game's server: the race selection's competitions (friends 2, relay 4, reward 5, fleet 6). Each level
// row of Instance.xml whose MainType is one of these modes is a competition of every character; the server counts the
// times each character entered it (c2ss.ReqTransfer to the level) and the reward races entered on the whole server,
// takes a friends level's fee, lists the AI cars, keeps a fleet race's points and opens the daily activities.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Net;
using zenvodor.app.activity;
using zenvodor.app.scene;

public static class CompetitionHandlers
{
    static readonly CompetitionType[] Modes = { CompetitionType.CarMaster, CompetitionType.Relay, CompetitionType.Overflow, CompetitionType.CarTeamRace };
    static readonly ConditionalWeakTable<ServerCharacter, Dictionary<uint, int>> s_Times = new ConditionalWeakTable<ServerCharacter, Dictionary<uint, int>>();
    static readonly ConditionalWeakTable<ServerWorld, Counter> s_RewardTimes = new ConditionalWeakTable<ServerWorld, Counter>();
    static readonly ConditionalWeakTable<GameClient, GameClient> s_Sent = new ConditionalWeakTable<GameClient, GameClient>();
    static readonly ConditionalWeakTable<FleetHandlers.Member, uint[]> s_Branches = new ConditionalWeakTable<FleetHandlers.Member, uint[]>();
    class Counter { public int Times; }
    static List<XmlElement> s_Levels;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_INS_CAR_AI_INFO, ReqInsAICarInfo);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES, ReqTotalOfferRewardTimes);
    }

    // The mode of a level row (CompetitionType_Trains when it names none of them).
    public static CompetitionType Mode(XmlElement level)
    {
        CompetitionType parsed;
        if (System.Enum.TryParse(level.GetAttribute("MainType"), out parsed) && System.Array.IndexOf(Modes, parsed) >= 0)
            return parsed;
        return CompetitionType.CompetitionType_Trains;
    }

    // ss2c.NotifyPlayerCompetitionList { byte is_finish, ushort amount, ClientCompetitionEle[amount] { uint id,
    // byte competition_type, uint scene_id, int times, uint param_1, uint param_2 } }: id is the car that a friends
    // level asks for (Unlock_CarsID) or the level's place among its mode's levels; param_1 the times entered.
    // The client adds each list it receives to the ones it has: the whole list goes once a connection, then empty ones.
    public static byte[] CompetitionList(GameClient client)
    {
        ServerCharacter character = client.Character;
        ByteArray elems = new ByteArray();
        ushort amount = 0;
        bool sent;
        lock (s_Sent)
        {
            sent = s_Sent.TryGetValue(client, out _);
            s_Sent.AddOrUpdate(client, client);
        }
        Dictionary<CompetitionType, uint> index = new Dictionary<CompetitionType, uint>();
        Dictionary<uint, int> times = s_Times.GetOrCreateValue(character);
        foreach (XmlElement level in sent ? new List<XmlElement>() : Levels())
        {
            CompetitionType mode = Mode(level);
            uint place;
            index.TryGetValue(mode, out place);
            index[mode] = place + 1;
            uint id = uint.Parse(level.GetAttribute("ID"));
            int played;
            times.TryGetValue(id, out played);
            elems.Put(mode == CompetitionType.CarMaster ? uint.Parse(level.GetAttribute("Unlock_CarsID")) : place);
            elems.Put((byte)mode);
            elems.Put(id);
            elems.Put((uint)played);
            elems.Put((uint)played);
            elems.Put((uint)0);
            ++amount;
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_PLAYER_COMPETITION_INFO);
        ba.Put((byte)1);
        ba.Put(amount);
        ba.Put(elems.GetData());
        return ServerPacket.End(ba);
    }

    // A character enters a level (c2ss.ReqTransfer): a competition's times are counted; a friends level entered again
    // costs its EntryFee_Type2/EntryFee_Value2 diamonds (value * factor ^ (times - 1), as UIOwnersRacingStartInterface
    // shows them), and without them the entry is refused.
    public static bool OnEnter(GameClient client, uint levelId)
    {
        foreach (XmlElement level in Levels())
        {
            if (uint.Parse(level.GetAttribute("ID")) != levelId)
                continue;
            ServerCharacter character = client.Character;
            Dictionary<uint, int> times = s_Times.GetOrCreateValue(character);
            int played;
            times.TryGetValue(levelId, out played);
            string[] fee = level.GetAttribute("EntryFee_Value2").Split(',');
            if (Mode(level) == CompetitionType.CarMaster && played > 0 && level.GetAttribute("EntryFee_Type2").Split(',')[0] == "3" && fee.Length >= 2)
            {
                ulong cost = ulong.Parse(fee[0]) * (ulong)System.Math.Pow(double.Parse(fee[1]), played - 1);
                if (character.Gold < cost)
                    return false;
                character.Gold -= cost;
                client.Reply(ShopHandlers.MoneyModification(character));
            }
            times[levelId] = played + 1;
            if (Mode(level) == CompetitionType.Overflow)
                lock (s_RewardTimes)
                    s_RewardTimes.GetOrCreateValue(client.World).Times++;
        }
        return true;
    }

    // A fleet race's points (the client's UIResultRankAnimationHelper.IntegralByMoveTime: 9000 / seconds) are the
    // member's points at that level when they beat them, and the member's and the fleet's totals grow by the gain ->
    // ss2c.RepCarTeamOperationResult { byte EVENT_MEMBER_INTEGER, MemberIntegerChange { uint team_integer,
    // byte member_position, byte integer_index, uint member_integer, uint instance_num, byte isClear } }.
    public static void OnFleetResult(GameClient client, uint levelId, uint costMs)
    {
        FleetHandlers.Fleet fleet;
        if (!FleetHandlers.Of(client.World).ByChar.TryGetValue(client.Character.CharId, out fleet) || fleet.Find(client.Character.CharId) == null)
            return;
        FleetHandlers.Member member = fleet.Find(client.Character.CharId);
        byte index = 0;
        foreach (XmlElement level in Levels())
        {
            if (uint.Parse(level.GetAttribute("ID")) == levelId)
                break;
            if (Mode(level) == CompetitionType.CarTeamRace)
                ++index;
        }
        uint[] branches = s_Branches.GetValue(member, m => new uint[4]);
        uint integral = costMs == 0 ? 0 : (uint)(9000f / (costMs / 1000f) + 0.5f);
        if (index >= branches.Length || integral <= branches[index])
            return;
        member.Integer += integral - branches[index];
        fleet.Integer += integral - branches[index];
        branches[index] = integral;
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT);
        ba.Put((byte)zenvodor.app.team.CarTeamEventType.EVENT_MEMBER_INTEGER);
        ba.Put(fleet.Integer);
        ba.Put(member.Pos);
        ba.Put(index);
        ba.Put(integral);
        ba.Put((uint)0);
        ba.Put((byte)0);
        client.Reply(ServerPacket.End(ba));
    }

    // The server's clock, whose time of day opens and closes the activities (a test may set it).
    public static System.Func<System.DateTime> Clock = () => System.DateTime.Now;

    // ss2c.RepActivityOpenInitList { ushort amount, ActivityOpenInitElem[amount] { uint activity_Type, byte status,
    // uint countdown_time, uint car_team_period } }: the activities that DataSet.xml gives a daily time of, the fleet
    // race (TeamRace RaceSecond to RewardSecond) and PVP (PVPRace PVPOpenTime to PVPCloseTime), open or closed by the
    // time of day, with the seconds to their next change.
    public static byte[] ActivityList()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(UnityEngine.Resources.Folder, "DataSet.xml"));
        string[,] times = { { "TeamRace/RaceSecond", "TeamRace/RewardSecond" }, { "PVPRace/PVPOpenTime", "PVPRace/PVPCloseTime" } };
        ActivityType[] types = { ActivityType.ACTIVITY_TYPE_CAR_TEAM_INSTANCE, ActivityType.ACTIVITY_TYPE_PVP };
        uint now = (uint)Clock().TimeOfDay.TotalSeconds;
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST);
        ba.Put((ushort)types.Length);
        for (int i = 0; i < types.Length; ++i)
        {
            uint open = uint.Parse(doc.SelectSingleNode("DataSet/" + times[i, 0]).InnerText);
            uint close = uint.Parse(doc.SelectSingleNode("DataSet/" + times[i, 1]).InnerText);
            bool isOpen = now >= open && now < close;
            ba.Put((uint)types[i]);
            ba.Put((byte)(isOpen ? ActivityEvent.ACTIVITY_EVENT_TYPE_OPEN : ActivityEvent.ACTIVITY_EVENT_TYPE_CLOSE));
            ba.Put(isOpen ? close - now : (open + 86400 - now) % 86400);
            ba.Put((uint)0);
        }
        return ServerPacket.End(ba);
    }

    // c2ss.ReqInsAICarInfo { uint car_tmp_id, byte amount, byte competition_type } -> ss2c.NotifyAICarInfoList
    // { byte is_finish, uint car_tmp_id, byte competition_type, ushort amount, SRaceCarAIInfoClient[amount] { uint
    // template_idx, uint[6] modules, uint[6] parts } (a car has 5): the cars of the other characters, of that model when the request
    // names one (a friends race is against the other owners of its car), else their current cars, at most amount;
    // the client races the level's own NPC cars for the rest.
    static void ReqInsAICarInfo(GameClient client, ByteArray bin)
    {
        uint car;
        byte amount, type;
        bin.Get_(out car);
        bin.Get_(out amount);
        bin.Get_(out type);
        List<ServerCar> cars = new List<ServerCar>();
        foreach (ServerAccount account in client.World.Accounts.Values)
            foreach (ServerCharacter other in account.Characters)
            {
                ServerCar found = other == client.Character ? null
                    : other.Cars.Find(c => car != 0 ? c.TemplateIdx == car : c.CarIdx == other.CurrentCarIdx);
                if (found != null && cars.Count < amount)
                    cars.Add(found);
            }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_AI_CAR_LIST);
        ba.Put((byte)1);
        ba.Put(car);
        ba.Put(type);
        ba.Put((ushort)cars.Count);
        foreach (ServerCar found in cars)
        {
            ba.Put(found.TemplateIdx);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < 5 ? found.ModuleTypes[i] : 0u);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < 5 ? found.PartTypes[i] : 0u);
        }
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.ReqFriendSpecialData { byte idx, byte data_type } (id 5319, as c2ss.ReqSearchPlayer) ->
    // ss2c.RepFriendCompDataList { byte is_finish, byte idx, ushort amount, CompDataEle[amount] }: this server keeps no
    // friends' boards of these competitions, so the board is empty.
    public static void ReqFriendSpecialData(GameClient client, ByteArray bin)
    {
        byte idx, type;
        bin.Get_(out idx);
        bin.Get_(out type);
        if (type == (byte)CompetitionType.GoldMatch)
        {
            ChallengeHandlers.BigAwardBoard(client, idx);
            return;
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_FRIEND_COMP_DATA);
        ba.Put((byte)1);
        ba.Put(idx);
        ba.Put((ushort)0);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.ReqTotalOfferRewardTimes (no fields) -> ss2c.RepTotalOfferRewardTimes { uint times }: the reward races
    // entered on this server.
    static void ReqTotalOfferRewardTimes(GameClient client, ByteArray bin)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES);
        lock (s_RewardTimes)
            ba.Put((uint)s_RewardTimes.GetOrCreateValue(client.World).Times);
        client.Reply(ServerPacket.End(ba));
    }

    // The competition rows of Instance.xml, in file order.
    static List<XmlElement> Levels()
    {
        if (s_Levels != null)
            return s_Levels;
        List<XmlElement> levels = new List<XmlElement>();
        foreach (XmlElement e in ResultHandlers.Levels().Values)
            if (Mode(e) != CompetitionType.CompetitionType_Trains)
                levels.Add(e);
        return s_Levels = levels;
    }
}
