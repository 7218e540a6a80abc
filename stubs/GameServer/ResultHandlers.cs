// Stand-in for the game's server: a race's result. Reads c2ss.ReqCalcInstanceResult as InstanceResult.ToBin writes it,
// works out the stars (the level's StarsContent / StarsContent_Value in Instance.xml, checked as the race screen's
// UIMainGame_SubInfo_Career does) and the rewards, credits them to the character (ss2c.NotifyCharModification; a
// level's ExRW item, on its first pass or, in the relay, on every finished race, into the bag) and
// answers ss2c.RepInstanceResult, or for a classic level ss2c.RepClassicalInstnaceResultList with the level's board.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Net;
using zenvodor.app.scene;
using zenvodor.app.unit;
using zenvodor.protocol;

public static class ResultHandlers
{
    // Best stars per level of each character, and each world's classic boards (level id -> char id -> score).
    static readonly ConditionalWeakTable<ServerCharacter, Dictionary<uint, byte>> s_Stars = new ConditionalWeakTable<ServerCharacter, Dictionary<uint, byte>>();
    static readonly ConditionalWeakTable<ServerWorld, Dictionary<uint, Dictionary<uint, uint>>> s_ClassicBoards = new ConditionalWeakTable<ServerWorld, Dictionary<uint, Dictionary<uint, uint>>>();
    static Dictionary<uint, XmlElement> s_Levels;
    // Each character's best classic points per level, as the client counts them (DataUserInstance.RefreshClassicELe:
    // the result's integral as a byte, over 10).
    static readonly ConditionalWeakTable<ServerCharacter, Dictionary<uint, uint>> s_ClassicPoints = new ConditionalWeakTable<ServerCharacter, Dictionary<uint, uint>>();

    const uint ClassicFirstSceneId = 400001;   // DataUserInstance.GetSceneID: classic scene = idx + 400001
    const uint TimeScoreBase = 268435455;       // DataUserInstance.GetScore: time scores travel as base - milliseconds

    // The best stars of a character at a level (0: not passed).
    public static byte Stars(ServerCharacter character, uint level)
    {
        byte best;
        s_Stars.GetOrCreateValue(character).TryGetValue(level, out best);
        return best;
    }

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CALC_INSTANCE_RESULT, ReqCalcInstanceResult);
    }

    class RaceResult
    {
        public uint instance_type_idx;
        public byte ranking;
        public uint cost_time, total_distance;
        public ushort max_speed, drift_count;
        public uint drift_distance;
        public ushort crash_count, overtake_count;
        public byte destory_car;
        public ushort level_one_N2_times, level_two_N2_times;
        public byte trigger_third_N2;
        public uint perfect_dirft, perfect_drift_distance, perfect_drive, perfect_drive_distance;
        public byte master_drift_times;
        public uint master_drift_distance;
        public byte buy_finish_count;
        public uint picked_copper;       // the PickUp_Universal items (the money picked up)
        public byte[] union = new byte[5];  // career: ushort left_hp, ushort total_N2_times; classic: uint pickup_copper, byte destory_sp
    }

    // c2ss.ReqCalcInstanceResult { InstanceResult { uint instance_type_idx, byte ranking, uint cost_time (ms),
    // uint total_distance (cm), ushort max_speed, ushort drift_count, uint drift_distance (cm), ushort crash_count,
    // ushort overtake_count, byte destory_car, ushort level_one_N2_times, ushort level_two_N2_times, byte trigger_third_N2,
    // uint perfect_dirft, uint perfect_drift_distance, uint perfect_drive, uint perfect_drive_distance,
    // byte master_drift_times, uint master_drift_distance, byte buy_finish_count, byte item_count,
    // PickUpAwardParam[item_count] { byte award_type, uint award_value, uint award_expend }, 5-byte union } }.
    static RaceResult Read(ByteArray bin)
    {
        RaceResult r = new RaceResult();
        bin.Get_(out r.instance_type_idx);
        bin.Get_(out r.ranking);
        bin.Get_(out r.cost_time);
        bin.Get_(out r.total_distance);
        bin.Get_(out r.max_speed);
        bin.Get_(out r.drift_count);
        bin.Get_(out r.drift_distance);
        bin.Get_(out r.crash_count);
        bin.Get_(out r.overtake_count);
        bin.Get_(out r.destory_car);
        bin.Get_(out r.level_one_N2_times);
        bin.Get_(out r.level_two_N2_times);
        bin.Get_(out r.trigger_third_N2);
        bin.Get_(out r.perfect_dirft);
        bin.Get_(out r.perfect_drift_distance);
        bin.Get_(out r.perfect_drive);
        bin.Get_(out r.perfect_drive_distance);
        bin.Get_(out r.master_drift_times);
        bin.Get_(out r.master_drift_distance);
        bin.Get_(out r.buy_finish_count);
        byte itemCount;
        bin.Get_(out itemCount);
        for (int i = 0; i < itemCount; ++i)
        {
            byte type;
            uint value, expend;
            bin.Get_(out type);
            bin.Get_(out value);
            bin.Get_(out expend);
            if (type == (byte)PickUpType.PickUp_Universal)
                r.picked_copper += value;
        }
        r.union = bin.GetByteArray_(5);
        return r;
    }

    static void ReqCalcInstanceResult(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        RaceResult r = Read(bin);
        XmlElement level;
        Levels().TryGetValue(r.instance_type_idx, out level);
        CompetitionType mainType = level == null ? CompetitionType.Campaign
            : (CompetitionType)Enum.Parse(typeof(CompetitionType), level.GetAttribute("MainType"));
        if (mainType == CompetitionType.CarTeamRace)
            CompetitionHandlers.OnFleetResult(client, r.instance_type_idx, r.cost_time);
        if (mainType == CompetitionType.ClassicRace)
            ClassicResult(client, character, r, level);
        else
            AnswerInstanceResult(client, character, r, level, mainType);
        if (mainType == CompetitionType.GoldMatch)
            ChallengeHandlers.OnGrandPrixResult(client, level, r.cost_time);
        ActivityHandlers.OnRaceFinished(client, r.instance_type_idx);
        if (mainType == CompetitionType.Campaign)
            ActivityHandlers.AddActive(client, zenvodor.app.activity.ActiveType.ACTIVE_TYPE_CARRER, client.Reply);
        ItemGirlHandlers.OnRaceFinished(client);
        TutorialHandlers.OnRaceFinished(client, r.instance_type_idx);
    }

    // ss2c.RepInstanceResult { byte is_finish, byte compition_type, byte star, byte cup_amount, uint copper,
    // byte material_amount, uint material_id, uint drawing_id, mad man ? { byte rank, uint add_score, uint add_honour }
    // : { uint score (a daily reward station's points, a challenge's metres when beaten), 5 bytes }, ushort amount, InsResultEle[amount] { byte condition, uint condition_val } }.
    // amount is at most 5 (the client's elems array): the star conditions that the race met.
    static void AnswerInstanceResult(GameClient client, ServerCharacter character, RaceResult r, XmlElement level, CompetitionType mainType)
    {
        List<uint> metTypes = new List<uint>();
        List<uint> metValues = new List<uint>();
        uint copper = 0;
        uint materialId = 0;
        byte materialAmount = 0;
        byte cups = 0;
        if (level != null)
        {
            uint[] types = UInts(level.GetAttribute("StarsContent"));
            uint[] values = UInts(level.GetAttribute("StarsContent_Value"));
            uint[] rewards = UInts(level.GetAttribute("RewardResource_Value"));
            for (int i = 0; i < types.Length && i < values.Length && metTypes.Count < 5; ++i)
            {
                if (!MeetsStar(r, types[i], values[i]))
                    continue;
                metTypes.Add(types[i]);
                metValues.Add(values[i]);
                if (i < rewards.Length)
                    copper += rewards[i];
            }
            Dictionary<uint, byte> stars = s_Stars.GetOrCreateValue(character);
            byte best;
            bool passedBefore = stars.TryGetValue(r.instance_type_idx, out best);
            byte star = (byte)metTypes.Count;
            if ((!passedBefore || mainType == CompetitionType.Relay) && star > 0)
            {
                materialId = UInt(level.GetAttribute("ExRW_ID"));
                materialAmount = (byte)UInt(level.GetAttribute("ExRW_Value"));
            }
            if (star >= 5 && best < 5)
                cups = 1;
            if (!passedBefore || star > best)
                stars[r.instance_type_idx] = star;
        }

        uint score = mainType == CompetitionType.GoldMatch ? UIResultRankAnimationHelper.IntegralHugeRewardByMoveTime(r.cost_time / 1000f) : 0;
        if (level != null && (mainType == CompetitionType.Challenge || mainType == CompetitionType.TMode_Drifting))
            score = ChallengeHandlers.OnChallengeResult(client, level, mainType == CompetitionType.Challenge ? r.total_distance : r.drift_distance);
        character.Copper += copper + r.picked_copper;
        if (character.Copper > character.MaxCopper)
            character.MaxCopper = character.Copper;
        character.Cup += cups;
        client.Reply(CharModification(character, cups > 0));
        if (materialId != 0 && materialAmount > 0)
        {
            ShopHandlers.AddItem(character, materialId, materialAmount);
            client.Reply(ItemGirlHandlers.ItemList(new List<ServerItem> { character.Items.Find(it => it.ItemTypeIdx == materialId) }));
        }

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_INSTANCE_RESULT);
        ba.Put((byte)1);
        ba.Put((byte)mainType);
        ba.Put((byte)metTypes.Count);
        ba.Put(cups);
        ba.Put(copper);
        ba.Put(materialAmount);
        ba.Put(materialId);
        ba.Put((uint)0);
        if (mainType == CompetitionType.UR_MAD)
        {
            byte rule = (byte)UInt(level.GetAttribute("ExType"));
            score = ChallengeHandlers.Score(rule, r.total_distance, r.drift_distance, r.cost_time,
                (uint)(r.level_one_N2_times + 2 * r.level_two_N2_times + 3 * r.trigger_third_N2));
            ba.Put(ChallengeHandlers.OnResult(client, r.instance_type_idx, rule, score));
            ba.Put(score);
            ba.Put((uint)0);
        }
        else
        {
            ba.Put(score);
            ba.appendMargin(5);
        }
        ba.Put((ushort)metTypes.Count);
        for (int i = 0; i < metTypes.Count; ++i)
        {
            ba.Put((byte)metTypes[i]);
            ba.Put(metValues[i]);
        }
        client.Reply(ServerPacket.End(ba));
    }

    // ss2c.RepClassicalInstnaceResultList { byte is_finish, byte idx (scene id - 400001), uint integral (this race's
    // score), ushort amount, CompDataEle[amount] { uint char_idx, string name[25], byte is_global, uint score } }: the
    // level's board, best first, at most 10 (the client's elems array). The score travels as DataUserInstance.GetScore
    // reads it for the level's rule (ExType): free mode and distance in metres (x100 for distance), drift x100, time
    // as 268435455 - ms.
    static void ClassicResult(GameClient client, ServerCharacter character, RaceResult r, XmlElement level)
    {
        uint score;
        switch ((InstanceRuleType)UInt(level.GetAttribute("ExType")))
        {
            case InstanceRuleType.TimeLimit: score = TimeScoreBase - r.cost_time; break;
            case InstanceRuleType.SpacPver: score = r.total_distance; break;
            case InstanceRuleType.MaxDrift: score = r.drift_distance; break;
            default: score = r.total_distance / 100; break;
        }
        Dictionary<uint, Dictionary<uint, uint>> boards = s_ClassicBoards.GetOrCreateValue(client.World);
        Dictionary<uint, uint> board;
        if (!boards.TryGetValue(r.instance_type_idx, out board))
            boards[r.instance_type_idx] = board = new Dictionary<uint, uint>();
        uint old;
        if (!board.TryGetValue(character.CharId, out old) || score > old)
            board[character.CharId] = score;

        Dictionary<uint, uint> points = s_ClassicPoints.GetOrCreateValue(character);
        uint best;
        if (!points.TryGetValue(r.instance_type_idx, out best) || (byte)score / 10u > best)
            points[r.instance_type_idx] = (byte)score / 10u;

        character.Copper += BitConverter.ToUInt32(r.union, 0);
        if (character.Copper > character.MaxCopper)
            character.MaxCopper = character.Copper;
        client.Reply(CharModification(character, false));

        List<KeyValuePair<uint, uint>> rows = new List<KeyValuePair<uint, uint>>(board);
        rows.Sort((a, b) => b.Value != a.Value ? b.Value.CompareTo(a.Value) : a.Key.CompareTo(b.Key));
        if (rows.Count > 10)
            rows.RemoveRange(10, rows.Count - 10);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT);
        ba.Put((byte)1);
        ba.Put((byte)(r.instance_type_idx - ClassicFirstSceneId));
        ba.Put(score);
        ba.Put((ushort)rows.Count);
        foreach (KeyValuePair<uint, uint> row in rows)
        {
            ServerCharacter who = FindCharacter(client.World, row.Key);
            ba.Put(row.Key);
            ba.Put(who == null ? string.Empty : who.Name, 25);
            ba.Put((byte)1);
            ba.Put(row.Value);
        }
        client.Reply(ServerPacket.End(ba));
    }

    // The classic total of a character for a rule: its best points of the classic levels of that rule (ExType).
    public static uint ClassicTotal(ServerCharacter character, uint rule)
    {
        uint total = 0;
        foreach (KeyValuePair<uint, uint> level in s_ClassicPoints.GetOrCreateValue(character))
            if (UInt(Levels()[level.Key].GetAttribute("ExType")) == rule)
                total += level.Value;
        return total;
    }

    // ss2c.NotifyCharModification { ushort length (of the whole packet), ushort mod_count,
    // { ushort UnitModType, byte size, value }[mod_count] }: the copper (ulong) and, when cups were won, the cups (uint).
    static byte[] CharModification(ServerCharacter character, bool cups)
    {
        ByteArray mods = new ByteArray();
        mods.Put((ushort)UnitModType.Type_Copper);
        mods.Put((byte)8);
        mods.Put(character.Copper);
        if (cups)
        {
            mods.Put((ushort)UnitModType.Type_Cup);
            mods.Put((byte)4);
            mods.Put(character.Cup);
        }
        byte[] body = mods.GetData();
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + body.Length));
        ba.Put((ushort)(cups ? 2 : 1));
        ba.Put(body);
        return ServerPacket.End(ba);
    }

    // A star condition (the race screen's GetIsOwnStar), from what the result carries; the kinds that the result does
    // not carry (5 perfect dodges, 10 destroyed props, 11 destroyed in one go, 17 nitro time) are not met.
    static bool MeetsStar(RaceResult r, uint type, uint value)
    {
        switch (type)
        {
            case 1: return r.ranking <= value;
            case 2: return r.perfect_drive >= value;
            case 3: return r.perfect_dirft >= value;
            case 4: return r.perfect_drift_distance / 100 >= value || r.drift_distance / 100 >= value;
            case 6: return r.cost_time / 1000 <= value;
            case 7: return r.picked_copper >= value;
            case 8: return BitConverter.ToUInt16(r.union, 0) >= value;
            case 9: return r.destory_car >= value;
            case 12: return r.trigger_third_N2 >= value;
            case 13: return r.drift_distance / 100 >= value;
            case 15: return true;
            case 16: return r.crash_count <= value;
            case 18: return BitConverter.ToUInt16(r.union, 2) >= value;
            case 19: return r.max_speed >= value;
        }
        return false;
    }

    internal static ServerCharacter FindCharacter(ServerWorld world, uint charId)
    {
        foreach (ServerAccount account in world.Accounts.Values)
            foreach (ServerCharacter character in account.Characters)
                if (character.CharId == charId)
                    return character;
        return null;
    }

    // The levels of Instance.xml (the file DataConfigLevel reads), by ID.
    internal static Dictionary<uint, XmlElement> Levels()
    {
        if (s_Levels != null)
            return s_Levels;
        Dictionary<uint, XmlElement> levels = new Dictionary<uint, XmlElement>();
        string path = Path.Combine(UnityEngine.Resources.Folder, "Instance.xml");
        if (File.Exists(path))
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode node in doc.SelectSingleNode("Instance").ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e != null)
                    levels[UInt(e.GetAttribute("ID"))] = e;
            }
        }
        return s_Levels = levels;
    }

    static uint UInt(string s)
    {
        uint v;
        return uint.TryParse(s, out v) ? v : 0;
    }

    static uint[] UInts(string s)
    {
        if (string.IsNullOrEmpty(s))
            return new uint[0];
        string[] parts = s.Split(',');
        uint[] values = new uint[parts.Length];
        for (int i = 0; i < parts.Length; ++i)
            values[i] = UInt(parts[i]);
        return values;
    }
}
