// Stand-in for the game's server: the fleets (car teams): create, list, join, members and their rights, donations,
// upgrade and upkeep, the placard and the level and point ranks, kept in the server's memory for the run, in the layouts
// that the game's c2ss/ss2c/rl2c classes write and read. Costs and limits come from the tables the client reads too
// (Resources/DataSet.xml CarTeam, Resources/Team.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Net;
using zenvodor.app.team;
using zenvodor.protocol;

public static class FleetHandlers
{
    public class Member
    {
        public ServerCharacter Character;
        public byte Pos;
        public bool ViceLeader;
        public uint Integer;
        public uint Donated;
        public uint JoinTime;
    }

    public class Fleet
    {
        public uint Idx;
        public string Name;
        public uint LeaderId;
        public byte MoraleIndex;        // as the client sends it (index + 1)
        public GroupJoinType JoinType = GroupJoinType.IMMED_JOIN;
        public byte Lv = 1;
        public uint Funds;
        public uint MaintainingTime;
        public string Placard = string.Empty;
        public uint Integer;
        public readonly List<Member> Members = new List<Member>();
        public readonly List<KeyValuePair<ServerCharacter, uint>> Applicants = new List<KeyValuePair<ServerCharacter, uint>>();
        public readonly List<ChatLine> ChatLines = new List<ChatLine>();    // the fleet's chat (SocialHandlers.ReqChat)

        public Member Find(uint charId)
        {
            return Members.Find(m => m.Character.CharId == charId);
        }
    }

    public class ChatLine
    {
        public string Text;
        public uint SenderId;
        public uint SendTime;
        public string SenderName;
    }

    // The fleets of one server, by id; the fleet of each character.
    public class Fleets
    {
        public uint NextIdx = 1;
        public readonly Dictionary<uint, Fleet> ById = new Dictionary<uint, Fleet>();
        public readonly Dictionary<uint, Fleet> ByChar = new Dictionary<uint, Fleet>();
    }

    static readonly ConditionalWeakTable<ServerWorld, Fleets> s_Fleets = new ConditionalWeakTable<ServerWorld, Fleets>();

    public static Fleets Of(ServerWorld world)
    {
        return s_Fleets.GetValue(world, w => new Fleets());
    }

    // The fleet of each character, for its CharacterInfoForClient.group.
    static readonly ConditionalWeakTable<ServerCharacter, Fleet> s_FleetOf = new ConditionalWeakTable<ServerCharacter, Fleet>();

    public static uint GroupOf(ServerCharacter character)
    {
        Fleet fleet;
        return s_FleetOf.TryGetValue(character, out fleet) && fleet.Find(character.CharId) != null ? fleet.Idx : 0;
    }

    const uint ResDiamond = 3;
    const uint ResCoin = 4;
    const uint MaintainSeconds = 7 * 86400;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, ReqCarTeamOperation);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_GROUP_SET_PLACARD, ReqSetGroupPlacard);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_LEVEL_RANK, ReqCarTeamLevelRank);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_CAR_BAND_CHAT_LIST, ReqCarBandChatList);
    }

    #region tables
    static XmlDocument s_DataSet;
    static Dictionary<byte, XmlElement> s_Levels;

    static string DataSet(string path)
    {
        if (s_DataSet == null)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(UnityEngine.Resources.Folder, "DataSet.xml"));
            s_DataSet = doc;
        }
        XmlNode node = s_DataSet.SelectSingleNode("DataSet/CarTeam/" + path);
        return node == null ? string.Empty : node.InnerText;
    }

    // "type_value" (CreatCost, JoinCost)
    static uint[] Cost(string path)
    {
        string[] parts = DataSet(path).Split('_');
        return new uint[] { XmlConvert.ToUInt32(parts[0]), XmlConvert.ToUInt32(parts[1]) };
    }

    static uint Worth(int moraleIndex)
    {
        string[] parts = DataSet("Worth").Split(',');
        return moraleIndex < parts.Length ? XmlConvert.ToUInt32(parts[moraleIndex].Trim()) : 0;
    }

    static XmlElement Level(byte lv)
    {
        if (s_Levels == null)
        {
            s_Levels = new Dictionary<byte, XmlElement>();
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(UnityEngine.Resources.Folder, "Team.xml"));
            foreach (XmlNode node in doc.SelectSingleNode("Team").ChildNodes)
            {
                XmlElement row = node as XmlElement;
                if (row != null)
                    s_Levels[(byte)XmlConvert.ToUInt32(row.GetAttribute("Lv"))] = row;
            }
        }
        XmlElement result;
        s_Levels.TryGetValue(lv, out result);
        return result;
    }

    static uint LevelValue(byte lv, string name)
    {
        XmlElement row = Level(lv);
        return row == null ? 0 : XmlConvert.ToUInt32(row.GetAttribute(name));
    }
    #endregion

    // CharacterInfo carries morale 0 (LoginHandlers) and nothing raises it yet.
    static uint MoraleOf(ServerCharacter character)
    {
        return 0;
    }

    static uint Now()
    {
        return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    static bool Pay(GameClient client, uint type, uint value)
    {
        ServerCharacter c = client.Character;
        if (type == ResDiamond)
        {
            if (c.Gold < value)
                return false;
            c.Gold -= value;
        }
        else if (type == ResCoin)
        {
            if (c.Copper < value)
                return false;
            c.Copper -= value;
        }
        else
            return false;
        client.Reply(ShopHandlers.MoneyModification(c));
        return true;
    }

    // c2ss.ReqCarTeamOperation { byte event_type, then a 20-byte data area laid out by the event (see its ToBin) }.
    static void ReqCarTeamOperation(GameClient client, ByteArray bin)
    {
        if (client.Character == null)
            return;
        byte type;
        bin.Get_(out type);
        CarTeamEventType eventType = (CarTeamEventType)type;
        Fleets fleets = Of(client.World);
        Fleet fleet;
        fleets.ByChar.TryGetValue(client.Character.CharId, out fleet);
        Member me = fleet == null ? null : fleet.Find(client.Character.CharId);

        switch (eventType)
        {
            case CarTeamEventType.CAR_TEAM_EVENT_TYPE_CREATE:
                {
                    string name = bin.GetStringData(19);
                    byte morale;
                    bin.Get_(out morale);
                    Create(client, fleets, fleet, name, morale);
                    break;
                }
            case CarTeamEventType.CAR_TEAM_EVENT_TYPE_JOIN:
                {
                    uint teamIdx;
                    byte joinMember;
                    uint charIdx;
                    bin.Get_(out teamIdx);
                    bin.Get_(out joinMember);
                    bin.Get_(out charIdx);
                    if ((JoinMemberType)joinMember == JoinMemberType.JOIN_MEMBER_SELF)
                        Join(client, fleets, fleet, teamIdx);
                    else
                        Approve(client, fleets, fleet, me, charIdx);
                    break;
                }
            case CarTeamEventType.GET_MEMBER_LIST:
                if (fleet != null)
                {
                    client.Reply(TeamDataResult(fleets, fleet));
                    client.Reply(MemberList(fleet));
                }
                break;
            case CarTeamEventType.GET_CAR_TEAM_LIST:
                client.Reply(CarTeamList(fleets));
                break;
            case CarTeamEventType.GET_CAR_TEAM_RANK:
                client.Reply(CarTeamRankList(fleets));
                break;
            case CarTeamEventType.GROUP_EVENT_TYPE_AIMS_FUNDS:
                {
                    uint funds;
                    bin.Get_(out funds);
                    if (me == null || funds == 0 || !Pay(client, ResDiamond, funds))
                    {
                        client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_MONEY));
                        break;
                    }
                    fleet.Funds += funds;
                    me.Donated += funds;
                    ByteArray ba = Result(eventType);
                    ba.Put(fleet.Funds);
                    ba.Put(me.Pos);
                    ba.Put(me.Donated);
                    client.Reply(ServerPacket.End(ba));
                    break;
                }
            case CarTeamEventType.GROUP_EVENT_TYPE_PURVIEW_TYPE:
                {
                    uint charIdx;
                    byte pos;
                    byte purview;
                    bin.Get_(out charIdx);
                    bin.Get_(out pos);
                    bin.Get_(out purview);
                    Member target = fleet == null ? null : fleet.Find(charIdx);
                    bool vice = (PurviewType)purview == PurviewType.VICE_LEADER;
                    int viceCount = fleet == null ? 0 : fleet.Members.FindAll(m => m.ViceLeader).Count;
                    if (me == null || fleet.LeaderId != me.Character.CharId || target == null || target == me)
                        client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_POSITION_ERROR));
                    else if (vice && !target.ViceLeader && viceCount + 1 >= LevelValue(fleet.Lv, "Board_Num"))
                        client.Reply(Error(eventType, CarTeamResultType.MEMBER_IS_MAX));
                    else
                    {
                        target.ViceLeader = vice;
                        ByteArray ba = Result(eventType);
                        ba.Put(target.Pos);
                        ba.Put(purview);
                        byte[] packet = ServerPacket.End(ba);
                        client.Reply(packet);
                        // the member learns his new rights too
                        foreach (GameClient other in client.Server.Clients)
                            if (other != client && other.Character != null && other.Character.CharId == target.Character.CharId)
                                other.Push((byte[])packet.Clone());
                    }
                    break;
                }
            case CarTeamEventType.CAR_TEAM_EVENT_TYPE_DELETE_MEMBER:
                {
                    byte pos;
                    uint charIdx;
                    bin.Get_(out pos);
                    bin.Get_(out charIdx);
                    Member target = fleet == null ? null : fleet.Find(charIdx);
                    if (!HasPower(fleet, me) || target == null || target.ViceLeader || target.Character.CharId == fleet.LeaderId)
                    {
                        client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_POSITION_ERROR));
                        break;
                    }
                    Leave(fleets, fleet, target);
                    ByteArray ba = Result(eventType);
                    PutMemberQuit(ba, fleet, target);
                    client.Reply(ServerPacket.End(ba));
                    break;
                }
            case CarTeamEventType.QUIT_CAR_TEAM:
                {
                    if (me == null)
                        break;
                    Leave(fleets, fleet, me);
                    client.Reply(GroupModification(0));
                    client.Reply(ServerPacket.End(Result(CarTeamEventType.QUIT_CAR)));
                    break;
                }
            case CarTeamEventType.GROUP_EVENT_TYPE_SET_JOIN_TYPE:
                {
                    byte joinType;
                    byte morale;
                    bin.Get_(out joinType);
                    bin.Get_(out morale);
                    if (!HasPower(fleet, me))
                    {
                        client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_POSITION_ERROR));
                        break;
                    }
                    fleet.JoinType = (GroupJoinType)joinType;
                    fleet.MoraleIndex = morale;
                    ByteArray ba = Result(eventType);
                    ba.Put(joinType);
                    ba.Put(morale);
                    client.Reply(ServerPacket.End(ba));
                    break;
                }
            case CarTeamEventType.GROUP_EVENT_TYPE_UP_LEVEL_TYPE:
                {
                    byte lv;
                    bin.Get_(out lv);
                    if (!HasPower(fleet, me) || lv != fleet.Lv + 1)
                        client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_POSITION_ERROR));
                    else if (Level(lv) == null)
                        client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_LEVER_MAX));
                    else if (fleet.Funds < LevelValue(fleet.Lv, "Up_Value"))
                        client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_MONEY));
                    else
                    {
                        fleet.Funds -= LevelValue(fleet.Lv, "Up_Value");
                        fleet.Lv = lv;
                        ByteArray ba = Result(eventType);
                        ba.Put(fleet.Funds);
                        ba.Put(fleet.Lv);
                        client.Reply(ServerPacket.End(ba));
                    }
                    break;
                }
            case CarTeamEventType.GROUP_EVENT_TYPE_MAINTAINING_TYPE:
                {
                    if (!HasPower(fleet, me))
                        client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_POSITION_ERROR));
                    else if (fleet.Funds < LevelValue(fleet.Lv, "Keep_Value"))
                        client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_MONEY));
                    else
                    {
                        fleet.Funds -= LevelValue(fleet.Lv, "Keep_Value");
                        fleet.MaintainingTime = Math.Max(fleet.MaintainingTime, Now()) + MaintainSeconds;
                        ByteArray ba = Result(eventType);
                        ba.Put(fleet.MaintainingTime);
                        ba.Put(fleet.Funds);
                        client.Reply(ServerPacket.End(ba));
                    }
                    break;
                }
            case CarTeamEventType.GROUP_EVENT_TYPE_APPLY_LIST_TYPE:
                if (HasPower(fleet, me))
                    client.Reply(ApplyList(fleet));
                break;
        }
    }

    static bool HasPower(Fleet fleet, Member me)
    {
        return me != null && (me.ViceLeader || me.Character.CharId == fleet.LeaderId);
    }

    static void Create(GameClient client, Fleets fleets, Fleet mine, string name, byte morale)
    {
        CarTeamEventType eventType = CarTeamEventType.CAR_TEAM_EVENT_TYPE_CREATE;
        uint[] cost = Cost("CreatCost");
        bool taken = false;
        foreach (Fleet f in fleets.ById.Values)
            taken |= f.Name == name;
        if (mine != null || name.Length == 0 || taken)
        {
            client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_APPLY_OVER));
            return;
        }
        if (Worth(Math.Max(0, morale - 1)) > 0 && Worth(Math.Max(0, morale - 1)) > MoraleOf(client.Character))
        {
            client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_BRAVERY));
            return;
        }
        if (!Pay(client, cost[0], cost[1]))
        {
            client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_MONEY));
            return;
        }
        Fleet fleet = new Fleet();
        fleet.Idx = fleets.NextIdx++;
        fleet.Name = name;
        fleet.LeaderId = client.Character.CharId;
        fleet.MoraleIndex = morale;
        fleet.MaintainingTime = Now() + MaintainSeconds;
        fleets.ById[fleet.Idx] = fleet;
        AddMember(fleets, fleet, client.Character);

        client.Reply(GroupModification(fleet.Idx));
        ByteArray ba = Result(eventType);
        ba.Put(fleet.Idx);
        ba.Put(fleet.Name, 19);
        ba.Put(fleet.LeaderId);
        ba.Put(fleet.MoraleIndex);
        ba.Put(fleet.MaintainingTime);
        client.Reply(ServerPacket.End(ba));
        client.Reply(MemberList(fleet));
    }

    static void Join(GameClient client, Fleets fleets, Fleet mine, uint teamIdx)
    {
        CarTeamEventType eventType = CarTeamEventType.CAR_TEAM_EVENT_TYPE_JOIN;
        Fleet fleet;
        fleets.ById.TryGetValue(teamIdx, out fleet);
        if (mine != null || fleet == null)
        {
            client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_APPLY_OVER, teamIdx));
            return;
        }
        if (fleet.Members.Count >= LevelValue(fleet.Lv, "Person"))
        {
            client.Reply(Error(eventType, CarTeamResultType.MEMBER_IS_MAX, teamIdx));
            return;
        }
        if (Worth(Math.Max(0, fleet.MoraleIndex - 1)) > MoraleOf(client.Character))
        {
            client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_BRAVERY, teamIdx));
            return;
        }
        uint[] cost = Cost("JoinCost");
        if (fleet.JoinType != GroupJoinType.IMMED_JOIN)
        {
            if (!fleet.Applicants.Exists(a => a.Key == client.Character))
                fleet.Applicants.Add(new KeyValuePair<ServerCharacter, uint>(client.Character, Now()));
            ByteArray apply = Result(CarTeamEventType.GROUP_EVENT_TYPE_ADD_APPLY_LIST_TYPE);
            apply.Put(fleet.Idx);
            apply.Put(fleet.Name, 19);
            client.Reply(ServerPacket.End(apply));
            return;
        }
        if (!Pay(client, cost[0], cost[1]))
        {
            client.Reply(Error(eventType, CarTeamResultType.NOT_ENOUGH_MONEY, teamIdx));
            return;
        }
        AddMember(fleets, fleet, client.Character);
        client.Reply(GroupModification(fleet.Idx));
        client.Reply(TeamDataResult(fleets, fleet));
        client.Reply(MemberList(fleet));
    }

    // A leader or vice leader lets an applicant in (the applicant is told at the next login, by its group).
    static void Approve(GameClient client, Fleets fleets, Fleet fleet, Member me, uint charIdx)
    {
        CarTeamEventType eventType = CarTeamEventType.CAR_TEAM_EVENT_TYPE_JOIN;
        if (!HasPower(fleet, me))
        {
            client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_POSITION_ERROR, fleet == null ? 0 : fleet.Idx));
            return;
        }
        int at = fleet.Applicants.FindIndex(a => a.Key.CharId == charIdx);
        if (at < 0 || fleets.ByChar.ContainsKey(charIdx))
        {
            client.Reply(Error(eventType, CarTeamResultType.RESULT_GROUP_APPLY_OVER, fleet.Idx));
            return;
        }
        if (fleet.Members.Count >= LevelValue(fleet.Lv, "Person"))
        {
            client.Reply(Error(eventType, CarTeamResultType.MEMBER_IS_MAX, fleet.Idx));
            return;
        }
        ServerCharacter joiner = fleet.Applicants[at].Key;
        fleet.Applicants.RemoveAt(at);
        Member member = AddMember(fleets, fleet, joiner);
        ByteArray ba = Result(CarTeamEventType.CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_JOIN);
        ba.Put((byte)fleet.Members.Count);
        ba.Put(joiner.CharId);
        ba.Put(joiner.Name, 25);
        ba.Put(joiner.PicId);
        ba.Put(member.Pos);
        ba.Put((uint)0);        // pvp_score
        ba.Put(member.JoinTime);
        client.Reply(ServerPacket.End(ba));
    }

    static Member AddMember(Fleets fleets, Fleet fleet, ServerCharacter character)
    {
        byte pos = 0;
        while (fleet.Members.Exists(m => m.Pos == pos))
            ++pos;
        Member member = new Member { Character = character, Pos = pos, JoinTime = Now() };
        fleet.Members.Add(member);
        fleets.ByChar[character.CharId] = fleet;
        s_FleetOf.AddOrUpdate(character, fleet);
        return member;
    }

    // A member leaves; a leaving leader hands the fleet to the next member, the last one closes it.
    static void Leave(Fleets fleets, Fleet fleet, Member member)
    {
        fleet.Members.Remove(member);
        fleets.ByChar.Remove(member.Character.CharId);
        s_FleetOf.Remove(member.Character);
        if (fleet.Members.Count == 0)
        {
            fleets.ById.Remove(fleet.Idx);
            return;
        }
        if (fleet.LeaderId == member.Character.CharId)
        {
            Member next = fleet.Members.Find(m => m.ViceLeader) ?? fleet.Members[0];
            next.ViceLeader = false;
            fleet.LeaderId = next.Character.CharId;
        }
    }

    static void PutMemberQuit(ByteArray ba, Fleet fleet, Member member)
    {
        ba.Put(fleet.LeaderId);
        ba.Put(fleet.Integer);
        ba.Put((byte)fleet.Members.Count);
        ba.Put(member.Pos);
    }

    // c2ss.ReqSetGroupPlacard { 193-byte placard } -> ss2c.RepSetGroupPlacard { 193-byte placard }; leader and vice leaders only.
    static void ReqSetGroupPlacard(GameClient client, ByteArray bin)
    {
        if (client.Character == null)
            return;
        string placard = bin.GetStringData(193);
        Fleet fleet;
        Of(client.World).ByChar.TryGetValue(client.Character.CharId, out fleet);
        if (!HasPower(fleet, fleet == null ? null : fleet.Find(client.Character.CharId)))
        {
            client.Reply(Error(CarTeamEventType.MODIFY_PLACARD, CarTeamResultType.RESULT_GROUP_POSITION_ERROR));
            return;
        }
        fleet.Placard = placard;
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_SET_PLACARD);
        ba.Put(fleet.Placard, 193);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.ReqCarTeamLevelRank { uint begin_ranking, uint count } -> rl2c.RepCarTeamLevelList { byte is_finish,
    // uint begin_ranking, byte amount, CarTeamLevelElem { uint idx, 19 name, byte lv, uint funds, uint leader, 25 leader name } }:
    // the fleets by level, then funds.
    static void ReqCarTeamLevelRank(GameClient client, ByteArray bin)
    {
        uint begin;
        uint count;
        bin.Get_(out begin);
        bin.Get_(out count);
        List<Fleet> list = new List<Fleet>(Of(client.World).ById.Values);
        list.Sort((a, b) => a.Lv != b.Lv ? b.Lv.CompareTo(a.Lv) : a.Funds != b.Funds ? b.Funds.CompareTo(a.Funds) : a.Idx.CompareTo(b.Idx));
        int first = (int)Math.Max(1, begin) - 1;
        int amount = Math.Max(0, Math.Min(Math.Min((int)count, 255), list.Count - first));
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_CAR_TEAM_RANK);
        ba.Put((byte)1);
        ba.Put((uint)(first + 1));
        ba.Put((byte)amount);
        for (int i = first; i < first + amount; ++i)
        {
            Fleet f = list[i];
            ba.Put(f.Idx);
            ba.Put(f.Name, 19);
            ba.Put(f.Lv);
            ba.Put(f.Funds);
            ba.Put(f.LeaderId);
            ba.Put(Leader(f).Name, 25);
        }
        client.Reply(ServerPacket.End(ba));
    }

    static ServerCharacter Leader(Fleet fleet)
    {
        return fleet.Find(fleet.LeaderId).Character;
    }

    #region answers
    static ByteArray Result(CarTeamEventType eventType)
    {
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT);
        ba.Put((byte)eventType);
        return ba;
    }

    // ss2c.RepCarTeampOperationError { byte event_type, byte result, uint team_idx (JOIN) }
    static byte[] Error(CarTeamEventType eventType, CarTeamResultType result, uint teamIdx = 0)
    {
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_ERROR);
        ba.Put((byte)eventType);
        ba.Put((byte)result);
        if (eventType == CarTeamEventType.CAR_TEAM_EVENT_TYPE_JOIN)
            ba.Put(teamIdx);
        return ServerPacket.End(ba);
    }

    // ss2c.NotifyCharModification with the character's fleet id (UnitModType.Type_Car_Team_Id, uint).
    static byte[] GroupModification(uint group)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + 2 + 1 + 4));
        ba.Put((ushort)1);
        ba.Put((ushort)zenvodor.app.unit.UnitModType.Type_Car_Team_Id);
        ba.Put((byte)4);
        ba.Put(group);
        return ServerPacket.End(ba);
    }

    // RepCarTeamOperationResult CAR_TEAM_EVENT_TYPE_DATA: ss2c.TeamData in the order of its FromBin.
    static byte[] TeamDataResult(Fleets fleets, Fleet fleet)
    {
        ByteArray ba = Result(CarTeamEventType.CAR_TEAM_EVENT_TYPE_DATA);
        ba.Put(fleet.Idx);
        ba.Put(fleet.Name, 19);
        ba.Put((byte)fleet.JoinType);
        ba.Put(fleet.MoraleIndex);
        ba.Put(fleet.LeaderId);
        ba.Put(fleet.Funds);
        ba.Put(fleet.Lv);
        ba.Put(fleet.MaintainingTime);
        ba.Put(fleet.Placard, 193);
        ba.Put(fleet.Integer);      // show_integer
        ba.Put((uint)ByPoints(fleets).IndexOf(fleet) + 1);   // rank
        ba.Put(fleet.Integer);
        ba.Put((uint)0);            // instance_num
        ba.Put((byte)fleet.Members.Count);
        ba.Put((uint)0);            // rank_time_refresh
        return ServerPacket.End(ba);
    }

    // ss2c.TeamMemberList { byte is_over, ushort num, CarTeamMemberData { uint char_idx, 25 name, byte avatar, byte pos, uint integer } }
    static byte[] MemberList(Fleet fleet)
    {
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST);
        ba.Put((byte)1);
        ba.Put((ushort)fleet.Members.Count);
        foreach (Member m in fleet.Members)
        {
            ba.Put(m.Character.CharId);
            ba.Put(m.Character.Name, 25);
            ba.Put(m.Character.PicId);
            ba.Put(m.Pos);
            ba.Put(m.Integer);
        }
        return ServerPacket.End(ba);
    }

    // ss2c.RepCarTeamList { byte is_over, ushort num, RepCarTeamListElem { uint idx, 19 name, uint master, 25 master name,
    // byte morale, byte join_type, byte lv, byte member_count } } (the client holds 20 a packet)
    static byte[] CarTeamList(Fleets fleets)
    {
        List<Fleet> list = new List<Fleet>(fleets.ById.Values);
        if (list.Count > 20)
            list.RemoveRange(20, list.Count - 20);
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_LIST);
        ba.Put((byte)1);
        ba.Put((ushort)list.Count);
        foreach (Fleet f in list)
        {
            ba.Put(f.Idx);
            ba.Put(f.Name, 19);
            ba.Put(f.LeaderId);
            ba.Put(Leader(f).Name, 25);
            ba.Put(f.MoraleIndex);
            ba.Put((byte)f.JoinType);
            ba.Put(f.Lv);
            ba.Put((byte)f.Members.Count);
        }
        return ServerPacket.End(ba);
    }

    static List<Fleet> ByPoints(Fleets fleets)
    {
        List<Fleet> list = new List<Fleet>(fleets.ById.Values);
        list.Sort((a, b) => a.Integer != b.Integer ? b.Integer.CompareTo(a.Integer) : a.Idx.CompareTo(b.Idx));
        return list;
    }

    // ss2c.RepCarTeamRankList { byte is_over, byte rank_version, uint rank_time_refresh, ushort num, RepCarTeamRankListElem {
    // uint idx, uint master, 25 master name, 19 name, uint rank, uint show_integer, byte lv, uint member_count } }
    static byte[] CarTeamRankList(Fleets fleets)
    {
        List<Fleet> list = ByPoints(fleets);
        if (list.Count > 20)
            list.RemoveRange(20, list.Count - 20);
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_RANK_LIST);
        ba.Put((byte)1);
        ba.Put((byte)0);
        ba.Put(Now());
        ba.Put((ushort)list.Count);
        for (int i = 0; i < list.Count; ++i)
        {
            Fleet f = list[i];
            ba.Put(f.Idx);
            ba.Put(f.LeaderId);
            ba.Put(Leader(f).Name, 25);
            ba.Put(f.Name, 19);
            ba.Put((uint)(i + 1));
            ba.Put(f.Integer);
            ba.Put(f.Lv);
            ba.Put((uint)f.Members.Count);
        }
        return ServerPacket.End(ba);
    }

    // ss2c.RepGroupApplyDataList { byte list_count, byte is_over, byte max_count, ushort num, RepGroupApplyListElem {
    // ulong time_char_idx (char id, apply time << 32), 25 name, byte avatar, uint pvp_score } }
    static byte[] ApplyList(Fleet fleet)
    {
        int num = Math.Min(fleet.Applicants.Count, 20);
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST);
        ba.Put((byte)num);
        ba.Put((byte)(num > 0 ? 1 : 0));    // the client reads the last element when the list is over
        ba.Put((byte)20);
        ba.Put((ushort)num);
        for (int i = 0; i < num; ++i)
        {
            ServerCharacter c = fleet.Applicants[i].Key;
            ba.Put((ulong)c.CharId | ((ulong)fleet.Applicants[i].Value << 32));
            ba.Put(c.Name, 25);
            ba.Put(c.PicId);
            ba.Put((uint)0);
        }
        return ServerPacket.End(ba);
    }
    #endregion

    // c2ss.ReqCarBandChatList {} -> ss2c.RepCarBandChatList { ushort num, CarBandChatTxtInfo { chat_txt[61], uint sender_id,
    // uint send_time, sender_name[25] } }: the chat lines of the player's fleet (none without a fleet).
    static void ReqCarBandChatList(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        uint group = character == null ? 0 : GroupOf(character);
        List<ChatLine> lines = group == 0 ? new List<ChatLine>() : Of(client.World).ById[group].ChatLines;
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_CAR_BAND_CHAT_LIST);
        ba.Put((ushort)lines.Count);
        foreach (ChatLine line in lines)
        {
            ba.Put(line.Text, 61);
            ba.Put(line.SenderId);
            ba.Put(line.SendTime);
            ba.Put(line.SenderName, 25);
        }
        client.Reply(ServerPacket.End(ba));
    }
}
