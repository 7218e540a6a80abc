// Stand-in for the game's server: the competitions that a character may enter (the levels of Instance.xml whose main
// type the server lists: the mad-man races and the daily reward race's stations), the activities open (the daily reward
// race, when the data has its stations), the mad-man ranking and the daily reward race's board. Each world keeps a
// mad-man board per rule (InstanceRuleType 16..19, the level's ExType): a character's best score there, which a
// mad-man race's result sets (ResultHandlers) and c2ss.ReqMadManRankList (5381) reads; and a daily reward board per
// difficulty: a character's best points at each of its six stations (the points of the race's time, as the result
// screen counts them, UIResultRankAnimationHelper.IntegralHugeRewardByMoveTime). The distance and drift challenges
// (main types Challenge and TMode_Drifting): a level's longest distance of each character, which the challenge's
// result sets and c2ss.ReqChallengeRangList (5380) reads as the distance to beat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using Net;
using zenvodor.app.scene;

public static class ChallengeHandlers
{
    const byte FirstRule = (byte)InstanceRuleType.IRT_MADMAN_DISTANCE;   // MadManRankType = rule - 16 (DataUserInstance)
    const int BoardSize = 50;

    static readonly ConditionalWeakTable<ServerWorld, Dictionary<byte, Dictionary<uint, uint>>> s_Boards = new ConditionalWeakTable<ServerWorld, Dictionary<byte, Dictionary<uint, uint>>>();
    static readonly ConditionalWeakTable<ServerCharacter, Dictionary<uint, int>> s_Times = new ConditionalWeakTable<ServerCharacter, Dictionary<uint, int>>();
    static readonly ConditionalWeakTable<ServerWorld, Dictionary<byte, Dictionary<uint, uint[]>>> s_GrandPrix = new ConditionalWeakTable<ServerWorld, Dictionary<byte, Dictionary<uint, uint[]>>>();
    static readonly ConditionalWeakTable<ServerWorld, Dictionary<uint, Dictionary<uint, uint>>> s_Challenges = new ConditionalWeakTable<ServerWorld, Dictionary<uint, Dictionary<uint, uint>>>();
    static readonly ConditionalWeakTable<GameClient, GameClient> s_Sent = new ConditionalWeakTable<GameClient, GameClient>();

    public static void Register(GameServer server)
    {
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_MADMAN_RANK_LIST, ReqMadManRankList);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST, ReqChallengeRangList);
    }

    // ss2c.NotifyPlayerCompetitionList { byte is_finish, ushort amount, ClientCompetitionEle[amount] { uint id,
    // byte competition_type, uint scene_id, int times, uint param_1, uint param_2 } }: a mad-man level (param_1 its
    // best score), a daily reward station (id its place among its difficulty's stations, the level's SubType - 1;
    // param_1 its difficulty, 0-based, the level's ExType - 1, as the client adds one; param_2 the character's best
    // points there). At most 20 (the client's elems array). The client adds each list to the ones it has, so the
    // lists go once a connection (as CompetitionHandlers' list), with the activities and the daily reward boards.
    public static void SendLists(GameClient client)
    {
        lock (s_Sent)
        {
            if (s_Sent.TryGetValue(client, out _))
                return;
            s_Sent.AddOrUpdate(client, client);
        }
        client.Reply(CompetitionList(client.World, client.Character));
        client.Reply(ActivityList());
        List<byte> difficulties = new List<byte>();
        foreach (XmlElement level in ResultHandlers.Levels().Values)
            if ((CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType")) == CompetitionType.GoldMatch
                && !difficulties.Contains(byte.Parse(level.GetAttribute("ExType"))))
                difficulties.Add(byte.Parse(level.GetAttribute("ExType")));
        foreach (byte difficulty in difficulties)
            client.Reply(BigAwardBoard(client.World, client.Character, (byte)(difficulty - 1)));
    }

    // ss2c.RepActivityOpenInitList { ushort amount, ActivityOpenInitElem[amount] { uint activity_Type, byte status,
    // uint countdown_time, uint car_team_period } }: the daily reward race (ACTIVITY_TYPE_BIG_AWARD) open when
    // Instance.xml has its stations (main type GoldMatch), the distance and drift challenges (ACTIVITY_TYPE_DISTANCE,
    // ACTIVITY_TYPE_DRIFT) when it has their levels.
    static byte[] ActivityList()
    {
        List<zenvodor.app.activity.ActivityType> open = new List<zenvodor.app.activity.ActivityType>();
        if (Challenges(CompetitionType.GoldMatch).Count > 0)
            open.Add(zenvodor.app.activity.ActivityType.ACTIVITY_TYPE_BIG_AWARD);
        if (Challenges(CompetitionType.Challenge).Count > 0)
            open.Add(zenvodor.app.activity.ActivityType.ACTIVITY_TYPE_DISTANCE);
        if (Challenges(CompetitionType.TMode_Drifting).Count > 0)
            open.Add(zenvodor.app.activity.ActivityType.ACTIVITY_TYPE_DRIFT);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST);
        ba.Put((ushort)open.Count);
        foreach (zenvodor.app.activity.ActivityType type in open)
        {
            ba.Put((uint)type);
            ba.Put((byte)zenvodor.app.activity.ActivityEvent.ACTIVITY_EVENT_TYPE_OPEN);
            ba.Put((uint)0);
            ba.Put((uint)0);
        }
        return ServerPacket.End(ba);
    }

    // The levels of Instance.xml of a main type.
    static List<XmlElement> Challenges(CompetitionType type)
    {
        List<XmlElement> levels = new List<XmlElement>();
        foreach (XmlElement level in ResultHandlers.Levels().Values)
            if ((CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType")) == type)
                levels.Add(level);
        return levels;
    }

    static byte[] CompetitionList(ServerWorld world, ServerCharacter character)
    {
        List<XmlElement> levels = new List<XmlElement>();
        foreach (XmlElement level in ResultHandlers.Levels().Values)
        {
            CompetitionType type = (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType"));
            if ((type == CompetitionType.MadManRace || type == CompetitionType.GoldMatch || type == CompetitionType.Challenge
                || type == CompetitionType.TMode_Drifting) && levels.Count < 20)
                levels.Add(level);
        }
        Dictionary<uint, int> times = s_Times.GetOrCreateValue(character);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_PLAYER_COMPETITION_INFO);
        ba.Put((byte)1);
        ba.Put((ushort)levels.Count);
        foreach (XmlElement level in levels)
        {
            uint id = uint.Parse(level.GetAttribute("ID"));
            byte exType = byte.Parse(level.GetAttribute("ExType"));
            CompetitionType type = (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType"));
            bool madMan = type == CompetitionType.MadManRace;
            int played;
            times.TryGetValue(id, out played);
            uint best;
            Board(world, exType).TryGetValue(character.CharId, out best);
            ba.Put(madMan ? (uint)exType : uint.Parse(level.GetAttribute("SubType")) - 1);
            ba.Put((byte)type);
            ba.Put(id);
            ba.Put(played);
            ba.Put(madMan ? best : type == CompetitionType.GoldMatch ? (uint)(exType - 1) : 0);
            ba.Put(madMan ? 0 : Stations(world, exType, character.CharId)[uint.Parse(level.GetAttribute("SubType")) - 1]);
        }
        return ServerPacket.End(ba);
    }

    static Dictionary<uint, uint> Board(ServerWorld world, byte rule)
    {
        Dictionary<byte, Dictionary<uint, uint>> boards = s_Boards.GetOrCreateValue(world);
        Dictionary<uint, uint> board;
        if (!boards.TryGetValue(rule, out board))
            boards[rule] = board = new Dictionary<uint, uint>();
        return board;
    }

    // The board of a rule, best first: the pursue rule (19) counts the seconds to destroy the tank, fewer is better;
    // the others count metres or nitro shots, more is better.
    static List<KeyValuePair<uint, uint>> Rows(ServerWorld world, byte rule)
    {
        List<KeyValuePair<uint, uint>> rows = new List<KeyValuePair<uint, uint>>(Board(world, rule));
        bool fewer = rule == (byte)InstanceRuleType.IRT_MADMAN_TIME;
        rows.Sort((a, b) => a.Value != b.Value ? (fewer ? a.Value.CompareTo(b.Value) : b.Value.CompareTo(a.Value)) : a.Key.CompareTo(b.Key));
        if (rows.Count > BoardSize)
            rows.RemoveRange(BoardSize, rows.Count - BoardSize);
        return rows;
    }

    // A mad-man race's score (the result screen UIResultMad shows the same): 16 metres driven, 17 nitro shots (level
    // one, two and three count 1, 2 and 3), 18 drift metres, 19 seconds to the tank's end. It is kept when better than
    // the character's last; the answer is the character's place on the board (1-based, 0: not on it).
    public static byte OnResult(GameClient client, uint levelId, byte rule, uint score)
    {
        ServerCharacter character = client.Character;
        Dictionary<uint, int> times = s_Times.GetOrCreateValue(character);
        int played;
        times.TryGetValue(levelId, out played);
        times[levelId] = played + 1;
        lock (client.World)
        {
            Dictionary<uint, uint> board = Board(client.World, rule);
            uint old;
            bool fewer = rule == (byte)InstanceRuleType.IRT_MADMAN_TIME;
            if (!board.TryGetValue(character.CharId, out old) || (fewer ? score < old : score > old))
                board[character.CharId] = score;
            List<KeyValuePair<uint, uint>> rows = Rows(client.World, rule);
            int place = rows.FindIndex(row => row.Key == character.CharId);
            return (byte)(place + 1);
        }
    }

    public static uint Score(byte rule, uint totalDistance, uint driftDistance, uint costTime, uint shots)
    {
        switch ((InstanceRuleType)rule)
        {
            case InstanceRuleType.IRT_MADMAN_DISTANCE: return totalDistance / 100;
            case InstanceRuleType.IRT_MADMAN_HIT: return shots;
            case InstanceRuleType.IRT_MADMAN_SMASH: return driftDistance / 100;
            default: return costTime / 1000;
        }
    }

    // c2ss.ReqChallengeRangList { byte competition_type } -> ss2c.RepChallengeRangeList { byte is_finish,
    // byte competition_type, uint totoal_join_count, ushort amount, RangeEle[amount] { uint idx, uint range } }: for each
    // challenge level of that type (idx its place, the level's SubType - 1) the distance to beat in centimetres (the
    // client's param is range / 100 metres): the level's RewardParam_Value metres or the longest that anyone has driven
    // there, whichever is longer; the join count is the characters who have driven one of them.
    static void ReqChallengeRangList(GameClient client, ByteArray bin)
    {
        if (client.Character == null)
            return;
        byte type;
        bin.Get_(out type);
        List<XmlElement> levels = Challenges((CompetitionType)type);
        HashSet<uint> joined = new HashSet<uint>();
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST);
        ba.Put((byte)1);
        ba.Put(type);
        lock (client.World)
        {
            foreach (XmlElement level in levels)
                joined.UnionWith(Longest(client.World, uint.Parse(level.GetAttribute("ID"))).Keys);
            ba.Put((uint)joined.Count);
            ba.Put((ushort)levels.Count);
            foreach (XmlElement level in levels)
            {
                ba.Put(uint.Parse(level.GetAttribute("SubType")) - 1);
                ba.Put(Range(client.World, level));
            }
        }
        client.Reply(ServerPacket.End(ba));
    }

    static Dictionary<uint, uint> Longest(ServerWorld world, uint levelId)
    {
        Dictionary<uint, Dictionary<uint, uint>> levels = s_Challenges.GetOrCreateValue(world);
        Dictionary<uint, uint> longest;
        if (!levels.TryGetValue(levelId, out longest))
            levels[levelId] = longest = new Dictionary<uint, uint>();
        return longest;
    }

    static uint Range(ServerWorld world, XmlElement level)
    {
        uint range = uint.Parse(level.GetAttribute("RewardParam_Value")) * 100;
        foreach (uint distance in Longest(world, uint.Parse(level.GetAttribute("ID"))).Values)
            range = Math.Max(range, distance);
        return range;
    }

    // A drift challenge's level entered (c2ss.ReqTransfer) costs the fee its screen asks for: EntryFee_Value's value *
    // factor ^ the character's plays there, in copper (EntryFee_Type 4) or diamonds (3); without it the entry is refused.
    public static bool OnEnter(GameClient client, uint levelId)
    {
        XmlElement level;
        if (!ResultHandlers.Levels().TryGetValue(levelId, out level)
            || (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType")) != CompetitionType.TMode_Drifting)
            return true;
        ServerCharacter character = client.Character;
        int played;
        s_Times.GetOrCreateValue(character).TryGetValue(levelId, out played);
        string[] fee = level.GetAttribute("EntryFee_Value").Split(',');
        ulong cost = ulong.Parse(fee[0]) * (ulong)Math.Pow(double.Parse(fee[1]), played);
        string type = level.GetAttribute("EntryFee_Type").Split(',')[0];
        if (type == "4" && character.Copper >= cost)
            character.Copper -= cost;
        else if (type == "3" && character.Gold >= cost)
            character.Gold -= cost;
        else
            return type != "4" && type != "3";
        client.Reply(ShopHandlers.MoneyModification(character));
        return true;
    }

    // A challenge's result: the distance driven (centimetres; the drift challenge counts the drift) against the distance
    // to beat. Beaten, the score is the metres driven and the level's InstanceReward.xml rows (its MainType, ExType the
    // level's place + 1) of copper (RewardType 0, RewardID 4) are credited, as the result screen lists them; else 0.
    // The character's longest there and its plays are kept.
    public static uint OnChallengeResult(GameClient client, XmlElement level, uint distance)
    {
        ServerCharacter character = client.Character;
        uint id = uint.Parse(level.GetAttribute("ID"));
        Dictionary<uint, int> times = s_Times.GetOrCreateValue(character);
        int played;
        times.TryGetValue(id, out played);
        times[id] = played + 1;
        uint score = 0;
        lock (client.World)
        {
            if (distance >= Range(client.World, level))
                score = distance / 100;
            Dictionary<uint, uint> longest = Longest(client.World, id);
            uint old;
            if (!longest.TryGetValue(character.CharId, out old) || distance > old)
                longest[character.CharId] = distance;
        }
        if (score == 0)
            return 0;
        XmlDocument doc = new XmlDocument();
        doc.Load(System.IO.Path.Combine(UnityEngine.Resources.Folder, "InstanceReward.xml"));
        string mainType = ((byte)(CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType"))).ToString();
        string exType = level.GetAttribute("SubType");
        foreach (XmlElement row in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            if (row.GetAttribute("MainType") == mainType && row.GetAttribute("ExType") == exType
                && row.GetAttribute("RewardType").Split('|')[0] == "0" && row.GetAttribute("RewardID").Split('|')[0] == "4")
                character.Copper += uint.Parse(row.GetAttribute("RewardValue").Split('|')[0]);
        return score;
    }

    // c2ss.ReqMadManRankList { byte rank_type } -> ss2c.RepMadManRankList { byte is_finish, byte rank_type,
    // ushort amount, MadManRankEle[amount] { uint char_idx, string name[25], uint avatar_idx, uint car_tmp_id,
    // uint pvp_score, uint score } }.
    static void ReqMadManRankList(GameClient client, ByteArray bin)
    {
        if (client.Character == null)
            return;
        byte rankType;
        bin.Get_(out rankType);
        List<KeyValuePair<uint, uint>> rows;
        lock (client.World)
            rows = Rows(client.World, (byte)(rankType + FirstRule));
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST);
        ba.Put((byte)1);
        ba.Put(rankType);
        ba.Put((ushort)rows.Count);
        foreach (KeyValuePair<uint, uint> row in rows)
        {
            ServerCharacter who = ResultHandlers.FindCharacter(client.World, row.Key);
            ServerCar car = who == null ? null : who.Cars.Find(c => c.CarIdx == who.CurrentCarIdx);
            ba.Put(row.Key);
            ba.Put(who == null ? string.Empty : who.Name, 25);
            ba.Put(who == null ? 0u : who.PicId);
            ba.Put(car == null ? 0u : car.TemplateIdx);
            ba.Put((uint)0);
            ba.Put(row.Value);
        }
        client.Reply(ServerPacket.End(ba));
    }

    // A character's points at the six stations of a difficulty.
    static uint[] Stations(ServerWorld world, byte difficulty, uint charId)
    {
        lock (world)
        {
            Dictionary<byte, Dictionary<uint, uint[]>> boards = s_GrandPrix.GetOrCreateValue(world);
            Dictionary<uint, uint[]> board;
            if (!boards.TryGetValue(difficulty, out board))
                boards[difficulty] = board = new Dictionary<uint, uint[]>();
            uint[] points;
            if (!board.TryGetValue(charId, out points))
                board[charId] = points = new uint[6];
            return points;
        }
    }

    // A daily reward race's result: the points of its time (ms) at its station (the level's SubType, 1..6), kept when
    // better than the character's last there; the difficulty's board follows (the client asks for it nowhere: the
    // daily reward screens wait for it).
    public static void OnGrandPrixResult(GameClient client, XmlElement level, uint costTime)
    {
        byte difficulty = byte.Parse(level.GetAttribute("ExType"));
        uint[] points = Stations(client.World, difficulty, client.Character.CharId);
        int station = int.Parse(level.GetAttribute("SubType")) - 1;
        uint got = UIResultRankAnimationHelper.IntegralHugeRewardByMoveTime(costTime / 1000f);
        lock (client.World)
            points[station] = Math.Max(points[station], got);
        client.Reply(BigAwardBoard(client.World, client.Character, (byte)(difficulty - 1)));
    }

    // c2ss.ReqFriendSpecialData { byte idx (the difficulty - 1), byte data_type (GoldMatch) } ->
    // ss2c.RepFriendBigAwardDataList { byte is_finish, byte level (idx), ushort amount, BigAwardDataEle[amount]
    // { uint char_idx, string name[25], byte is_global, uint score[6] } }: the difficulty's board, most points first,
    // at most 18 (the client's elems array).
    public static void BigAwardBoard(GameClient client, byte idx)
    {
        client.Reply(BigAwardBoard(client.World, client.Character, idx));
    }

    static byte[] BigAwardBoard(ServerWorld world, ServerCharacter character, byte idx)
    {
        List<KeyValuePair<uint, uint[]>> rows;
        lock (world)
        {
            Stations(world, (byte)(idx + 1), character.CharId);
            rows = new List<KeyValuePair<uint, uint[]>>(s_GrandPrix.GetOrCreateValue(world)[(byte)(idx + 1)]);
        }
        rows.RemoveAll(row => Sum(row.Value) == 0);
        rows.Sort((a, b) => Sum(a.Value) != Sum(b.Value) ? Sum(b.Value).CompareTo(Sum(a.Value)) : a.Key.CompareTo(b.Key));
        if (rows.Count > 18)
            rows.RemoveRange(18, rows.Count - 18);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA);
        ba.Put((byte)1);
        ba.Put(idx);
        ba.Put((ushort)rows.Count);
        foreach (KeyValuePair<uint, uint[]> row in rows)
        {
            ServerCharacter who = ResultHandlers.FindCharacter(world, row.Key);
            ba.Put(row.Key);
            ba.Put(who == null ? string.Empty : who.Name, 25);
            ba.Put((byte)1);
            foreach (uint points in row.Value)
                ba.Put(points);
        }
        return ServerPacket.End(ba);
    }

    static uint Sum(uint[] points)
    {
        uint sum = 0;
        foreach (uint p in points)
            sum += p;
        return sum;
    }
}
