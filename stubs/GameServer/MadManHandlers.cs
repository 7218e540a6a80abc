// Stand-in for the game's server: the competitions that a character may enter (the levels of Instance.xml whose main
// type the server lists: the mad-man races and the daily reward race's stations), the activities open (the daily reward
// race, when the data has its stations) and the mad-man ranking. Each world
// keeps a mad-man board per rule (InstanceRuleType 16..19, the level's ExType): a character's best score there, which a
// mad-man race's result sets (ResultHandlers) and c2ss.ReqMadManRankList (5381) reads.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using Net;
using zenvodor.app.scene;

public static class MadManHandlers
{
    const byte FirstRule = (byte)InstanceRuleType.IRT_MADMAN_DISTANCE;   // MadManRankType = rule - 16 (DataUserInstance)
    const int BoardSize = 50;

    static readonly ConditionalWeakTable<ServerWorld, Dictionary<byte, Dictionary<uint, uint>>> s_Boards = new ConditionalWeakTable<ServerWorld, Dictionary<byte, Dictionary<uint, uint>>>();
    static readonly ConditionalWeakTable<ServerCharacter, Dictionary<uint, int>> s_Times = new ConditionalWeakTable<ServerCharacter, Dictionary<uint, int>>();
    static readonly ConditionalWeakTable<GameClient, GameClient> s_Sent = new ConditionalWeakTable<GameClient, GameClient>();

    public static void Register(GameServer server)
    {
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_MADMAN_RANK_LIST, ReqMadManRankList);
    }

    // ss2c.NotifyPlayerCompetitionList { byte is_finish, ushort amount, ClientCompetitionEle[amount] { uint id,
    // byte competition_type, uint scene_id, int times, uint param_1, uint param_2 } }: a mad-man level (param_1 its
    // best score), a daily reward station (id its place among its difficulty's stations, the level's SubType - 1;
    // param_1 its difficulty, 0-based, the level's ExType - 1, as the client adds one). At most 20 (the client's elems array). The client adds each list to the ones it has, so both lists go
    // once a connection (as CompetitionHandlers' list).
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
    }

    // ss2c.RepActivityOpenInitList { ushort amount, ActivityOpenInitElem[amount] { uint activity_Type, byte status,
    // uint countdown_time, uint car_team_period } }: the daily reward race (ACTIVITY_TYPE_BIG_AWARD) open when
    // Instance.xml has its stations (main type GoldMatch).
    static byte[] ActivityList()
    {
        bool stations = false;
        foreach (XmlElement level in ResultHandlers.Levels().Values)
            stations |= (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType")) == CompetitionType.GoldMatch;
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST);
        ba.Put((ushort)(stations ? 1 : 0));
        if (stations)
        {
            ba.Put((uint)zenvodor.app.activity.ActivityType.ACTIVITY_TYPE_BIG_AWARD);
            ba.Put((byte)zenvodor.app.activity.ActivityEvent.ACTIVITY_EVENT_TYPE_OPEN);
            ba.Put((uint)0);
            ba.Put((uint)0);
        }
        return ServerPacket.End(ba);
    }

    static byte[] CompetitionList(ServerWorld world, ServerCharacter character)
    {
        List<XmlElement> levels = new List<XmlElement>();
        foreach (XmlElement level in ResultHandlers.Levels().Values)
        {
            CompetitionType type = (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType"));
            if ((type == CompetitionType.MadManRace || type == CompetitionType.GoldMatch) && levels.Count < 20)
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
            bool madMan = (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType")) == CompetitionType.MadManRace;
            int played;
            times.TryGetValue(id, out played);
            uint best;
            Board(world, exType).TryGetValue(character.CharId, out best);
            ba.Put(madMan ? (uint)exType : uint.Parse(level.GetAttribute("SubType")) - 1);
            ba.Put((byte)(madMan ? CompetitionType.MadManRace : CompetitionType.GoldMatch));
            ba.Put(id);
            ba.Put(played);
            ba.Put(madMan ? best : (uint)(exType - 1));
            ba.Put((uint)0);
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
}
