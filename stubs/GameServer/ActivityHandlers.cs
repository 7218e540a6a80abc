// Stand-in for the game's server: the daily sign-in (login reward), activation codes, tasks and achievements of each
// character, in the layouts that the game's c2ss classes write and its ss2c classes read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Net;
using zenvodor.app.award;
using zenvodor.app.task;
using zenvodor.app.achievement;
using zenvodor.app.unit;
using zenvodor.app.activity;
using zenvodor.protocol;

public static class ActivityHandlers
{
    // What the server keeps of a character for these requests.
    class State
    {
        public DateTime SignDay = DateTime.MinValue;   // the server's day of the last sign-in
        public byte SignCount;                         // days signed in so far (CharacterInfo.last_enter_day_count)
        public uint CodeKeyFlag;                       // the code types taken, bit (type << 1) (ActivityCodeCheck)
        public readonly List<string> UsedCodes = new List<string>();
        public List<ServerTask> Tasks;
        public readonly Dictionary<byte, uint> Achieved = new Dictionary<byte, uint>();   // progress by achievement type
        public readonly Dictionary<byte, byte> Drawn = new Dictionary<byte, byte>();      // stages taken by achievement type
        public readonly Dictionary<byte, uint> Active = new Dictionary<byte, uint>();     // the activity page's counts by ActiveType
        public ushort ActiveAwardFlag;                                                    // the chests taken, bit (1 << ActiveReward.xml ID)
    }

    // What moves a task: the action its Task.xml Target names.
    enum TaskAction { None, CareerRace, PartUpgrade }

    class ServerTask
    {
        public uint Id;
        public uint MainType;
        public byte Pos;
        public TaskState State = TaskState.kTaskStateDoing;
        public uint[] Progress = new uint[2];
        public uint[] Target;
        public uint RewardId, RewardValue;
        public TaskAction Action;
    }

    static readonly ConditionalWeakTable<ServerCharacter, State> s_States = new ConditionalWeakTable<ServerCharacter, State>();

    // The activation codes the server accepts (ActivityCodeCheck's form: type in chars 1 and 7, platform 0 in 3 and
    // 5, number in 9 and 11-15, check digits in the even places), each usable once per character, and their diamonds.
    public static readonly Dictionary<string, uint> Codes = new Dictionary<string, uint>
    {
        { "606020d1314e46a0", 20 },
        { "607020c2315e46a1", 30 },
        { "604020f3316e46a2", 50 },
    };

    // The sign-in days: LoginReward.xml's first seven rows (UILoginReward shows days 1-7, the eighth is the vacation one).
    const int SignDays = 7;
    // Task.xml's tasks by what their Target names: 1 "完成生涯关卡1001" (the finished races of that level), 2 "升级一次零件"
    // (the parts upgraded).
    static readonly Dictionary<uint, TaskAction> TaskActions = new Dictionary<uint, TaskAction>
    {
        { 1, TaskAction.CareerRace },
        { 2, TaskAction.PartUpgrade },
    };
    const uint RaceTaskLevel = 1001;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, ReqOnlineReceiveAwards);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_REQ_GET_ACTIVE_CODE_PRIZE, ReqActiveCodePrize);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_GET_TASK_AWARD, ReqGetTaskAward);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD, ReqGetAchievementAward);
        server.Handle((ushort)GameEvent.WebEvent.kMSGIDX_ACTIVE_AWARD, ReqActiveAward);
    }

    static State Of(ServerCharacter character)
    {
        State state = s_States.GetOrCreateValue(character);
        if (state.Tasks == null)
        {
            state.Tasks = new List<ServerTask>();
            foreach (XmlElement e in Rows("Task.xml", "Task"))
            {
                ServerTask task = new ServerTask();
                task.Id = UInt(e.GetAttribute("ID"));
                task.MainType = UInt(e.GetAttribute("MainType"));
                task.Pos = (byte)state.Tasks.Count;
                task.Target = UInts(e.GetAttribute("TargetValue"), '|');
                task.RewardId = UInt(e.GetAttribute("RewardID"));
                task.RewardValue = UInt(e.GetAttribute("RewardValue"));
                TaskActions.TryGetValue(task.Id, out task.Action);
                state.Tasks.Add(task);
            }
        }
        return state;
    }

    // CharacterInfoForClient.last_enter_day_count and online_awards (1: today's sign-in not taken yet).
    public static byte LastEnterDayCount(ServerCharacter character)
    {
        return Of(character).SignCount;
    }

    public static byte OnlineAwards(ServerCharacter character)
    {
        State state = Of(character);
        return (byte)(state.SignDay == DateTime.Now.Date || state.SignCount >= SignDays ? 0 : 1);
    }

    public static uint CodeKeyFlag(ServerCharacter character)
    {
        return Of(character).CodeKeyFlag;
    }

    // CharacterInfoForClient.active_sum: of each Active.xml task, the Act_Point of the step its count (Target_Num) reached.
    public static ushort ActiveSum(ServerCharacter character)
    {
        ushort sum = 0;
        foreach (XmlElement row in Rows("Active.xml", "Active"))
        {
            uint count;
            Of(character).Active.TryGetValue((byte)UInt(row.GetAttribute("Type")), out count);
            uint[] targets = UInts(row.GetAttribute("Target_Num"), ',');
            int step = 0;
            while (step < targets.Length && count >= targets[step])
                ++step;
            sum += (ushort)UInts(row.GetAttribute("Act_Point"), ',')[step];
        }
        return sum;
    }

    public static ushort ActiveAwardFlag(ServerCharacter character)
    {
        return Of(character).ActiveAwardFlag;
    }

    // A career race finished (ResultHandlers), an online race won (PvpHandlers): that ActiveType's count goes one forward:
    // ss2c.RepActiveChange { byte type, byte updata_event (progress count), uint value }, then the new active_sum.
    public static void AddActive(GameClient client, ActiveType type, Action<byte[]> send)
    {
        State state = Of(client.Character);
        uint count;
        state.Active.TryGetValue((byte)type, out count);
        state.Active[(byte)type] = ++count;
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CHANGE);
        ba.Put((byte)type);
        ba.Put((byte)ActiveUpdataEvent.UPDATA_ACTIVE_EVENT_PROGRESS_COUNT);
        ba.Put(count);
        send(ServerPacket.End(ba));
        send(CharModification(new List<byte[]> { Mod(UnitModType.Type_Activite_Sum, BitConverter.GetBytes(ActiveSum(client.Character))) }));
    }

    // c2ss.ReqActiveAward { byte rule (an ActiveReward.xml ID) }: a chest whose Act_Point the active sum reached, not
    // taken yet, gives its reward once (Reward_Type 1: Reward_ID 3 diamonds or 4 coins; 2: that item into the bag):
    // ss2c.NotifyCharModification of the money and active_award_flag. Otherwise nothing.
    static void ReqActiveAward(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte rule;
        bin.Get_(out rule);
        State state = Of(character);
        XmlElement row = Rows("ActiveReward.xml", "ActiveReward").Find(e => UInt(e.GetAttribute("ID")) == rule);
        if (row == null || (state.ActiveAwardFlag & (1 << rule)) != 0 || ActiveSum(character) < UInts(row.GetAttribute("Act_Point"), ',')[0])
            return;
        state.ActiveAwardFlag |= (ushort)(1 << rule);
        List<byte[]> mods = new List<byte[]>();
        uint id = UInt(row.GetAttribute("Reward_ID"));
        uint value = UInt(row.GetAttribute("Reward_Value"));
        if (UInt(row.GetAttribute("Reward_Type")) == 1)
            mods.Add(Credit(character, id, value));
        else
        {
            ShopHandlers.AddItem(character, id, value);
            client.Server.GetHandler((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_QUERYBAG)(client, null);
        }
        mods.Add(Mod(UnitModType.Type_Activite_Award_Flag, BitConverter.GetBytes(state.ActiveAwardFlag)));
        client.Reply(CharModification(mods));
    }

    // After the character enters the scene: ss2c.RepShowTaskList { ushort num, TaskInfo2c[num] { uint id, byte state,
    // byte pos, uint progress_count[2] } } and ss2c.RepShowAchievementList { ushort amount, BinAchievementData2C[amount]
    // { byte type, uint progress_count, byte achievement_stage, byte drawAwardFlag } }, ss2c.RepShowActiveList { byte is_over,
    // ushort amount, BinActiveData2C[amount] { byte type, uint value } }.
    public static void SendLists(GameClient client)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        State state = Of(character);
        ByteArray active = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO);
        active.Put((byte)1);
        active.Put((ushort)state.Active.Count);
        foreach (KeyValuePair<byte, uint> count in state.Active)
        {
            active.Put(count.Key);
            active.Put(count.Value);
        }
        client.Reply(ServerPacket.End(active));
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_SHOW_TASK_LIST_INFO);
        ba.Put((ushort)state.Tasks.Count);
        foreach (ServerTask task in state.Tasks)
            PutTask(ba, task);
        client.Reply(ServerPacket.End(ba));

        List<byte> types = AchievementTypes();
        ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO);
        ba.Put((ushort)types.Count);
        foreach (byte type in types)
        {
            ba.Put(type);
            ba.Put(Progress(character, type));
            ba.Put(Drawn(state, type));
            ba.Put(Drawn(state, type));
        }
        client.Reply(ServerPacket.End(ba));
    }

    // The achievement types that Achievement.xml names (its MainType, an AchievementType), in the order of its rows.
    static List<byte> AchievementTypes()
    {
        List<byte> types = new List<byte>();
        foreach (XmlElement e in Rows("Achievement.xml", "Achievement"))
            if (!types.Contains((byte)UInt(e.GetAttribute("MainType"))))
                types.Add((byte)UInt(e.GetAttribute("MainType")));
        return types;
    }

    // An achievement type's progress: the cars owned for the car count, else what its action has added up.
    static uint Progress(ServerCharacter character, byte type)
    {
        if (type == (byte)AchievementType.ACHIEVEMENT_CAR_COUNT_TYPE)
            return (uint)character.Cars.Count;
        uint progress;
        Of(character).Achieved.TryGetValue(type, out progress);
        return progress;
    }

    static byte Drawn(State state, byte type)
    {
        byte drawn;
        state.Drawn.TryGetValue(type, out drawn);
        return drawn;
    }

    // ss2c.RepAchievementChange { byte type, byte updata_event (progress), uint progress_count }, for a type that
    // Achievement.xml names.
    static void SendAchievementProgress(GameClient client, AchievementType type)
    {
        if (!AchievementTypes().Contains((byte)type))
            return;
        ByteArray change = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ACHIEVEMENT_CHANGE);
        change.Put((byte)type);
        change.Put((byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PROGRESS_COUNT);
        change.Put(Progress(client.Character, (byte)type));
        client.Reply(ServerPacket.End(change));
    }

    static void PutTask(ByteArray ba, ServerTask task)
    {
        ba.Put(task.Id);
        ba.Put((byte)task.State);
        ba.Put(task.Pos);
        ba.Put(task.Progress[0]);
        ba.Put(task.Progress[1]);
    }

    // c2ss.ReqOnlineReceiveAwards { byte online_type }: the day's sign-in, once a server day, while LoginReward.xml has
    // one of its seven days left. Credits that day's reward (MainType 0: TypeArray 4 coins, 3 diamonds), raises the day count, and
    // answers ss2c.NotifyCharModification and ss2c.RepOnlineAwardsData { byte online_type, byte op_type (accepted) }.
    // Refused: nothing is credited and the answer says op_type OP_TYPE_ONLINE_UPDATA.
    static void ReqOnlineReceiveAwards(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte onlineType;
        bin.Get_(out onlineType);
        State state = Of(character);
        OpOnlineAwardsType op = OpOnlineAwardsType.OP_TYPE_ONLINE_UPDATA;
        if (OnlineAwards(character) == 1)
        {
            XmlElement day = Rows("LoginReward.xml", "LoginReward")[state.SignCount];
            state.SignDay = DateTime.Now.Date;
            state.SignCount++;
            List<byte[]> mods = new List<byte[]>();
            mods.Add(Mod(UnitModType.Field_Last_Enter_Day_Count, new byte[] { state.SignCount }));
            if (UInt(day.GetAttribute("MainType")) == 0)
                mods.Add(Credit(character, UInt(day.GetAttribute("TypeArray")), UInt(day.GetAttribute("ValueArray"))));
            client.Reply(CharModification(mods));
            op = OpOnlineAwardsType.kRecvAck;
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ONLINE_AWARDS_INFO);
        ba.Put(onlineType);
        ba.Put((byte)op);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.ReqActiveCodePrize { string code (codeLen + 1 bytes) } -> ss2c.RepActiveCodeResult { byte result }:
    // 1 taken (the code's diamonds and its type's bit in code_key_flag), 0 used already by this character, 2 not a code.
    static void ReqActiveCodePrize(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte[] raw = bin.GetByteArray_(bin.Length - bin.mRP);
        int end = Array.IndexOf(raw, (byte)0);
        string code = System.Text.Encoding.UTF8.GetString(raw, 0, end < 0 ? raw.Length : end);
        State state = Of(character);
        byte result;
        uint diamonds;
        if (!Codes.TryGetValue(code, out diamonds))
            result = 2;
        else if (state.UsedCodes.Contains(code))
            result = 0;
        else
        {
            result = 1;
            state.UsedCodes.Add(code);
            state.CodeKeyFlag |= (uint)(Convert.ToInt32(code.Substring(1, 1) + code.Substring(7, 1), 16) << 1);
            client.Reply(CharModification(new List<byte[]> {
                Credit(character, 3, diamonds),
                Mod(UnitModType.Type_Code_Key_Flag, BitConverter.GetBytes(state.CodeKeyFlag)) }));
        }
        ByteArray ba = ServerPacket.Begin(GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CODE_RESULT);
        ba.Put(result);
        client.Reply(ServerPacket.End(ba));
    }

    // A race's result (ResultHandlers): the race task of that level and the finished-races achievement go forward.
    public static void OnRaceFinished(GameClient client, uint levelId)
    {
        if (levelId == RaceTaskLevel)
            AdvanceTasks(client, TaskAction.CareerRace);
        Dictionary<byte, uint> achieved = Of(client.Character).Achieved;
        byte type = (byte)AchievementType.ACHIEVEMENT_CAR_COMPETE_RELIEVE;
        uint races;
        achieved.TryGetValue(type, out races);
        achieved[type] = races + 1;
        SendAchievementProgress(client, AchievementType.ACHIEVEMENT_CAR_COMPETE_RELIEVE);
    }

    // A car gained (shop, treasure hunt): the car-count achievement.
    public static void OnCarsChanged(GameClient client)
    {
        SendAchievementProgress(client, AchievementType.ACHIEVEMENT_CAR_COUNT_TYPE);
    }

    // A part upgraded in the garage (GarageHandlers): the upgrade tasks.
    public static void OnPartUpgraded(GameClient client)
    {
        AdvanceTasks(client, TaskAction.PartUpgrade);
    }

    // Each task of that action still doing goes one forward, finished at its target: ss2c.RepTaskChange
    // { byte updata_event (task state), uint taskID, uint progress_count[2], byte state }.
    static void AdvanceTasks(GameClient client, TaskAction action)
    {
        foreach (ServerTask task in Of(client.Character).Tasks)
        {
            if (task.Action != action || task.State != TaskState.kTaskStateDoing)
                continue;
            task.Progress[0] = Math.Min(task.Progress[0] + 1, task.Target[0]);
            if (task.Progress[0] >= task.Target[0])
                task.State = TaskState.kTaskStateCanGet;
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_TASK_CHANGE);
            ba.Put((byte)TaskUpdataEvent.kUpdateInfo);
            ba.Put(task.Id);
            ba.Put(task.Progress[0]);
            ba.Put(task.Progress[1]);
            ba.Put((byte)task.State);
            client.Reply(ServerPacket.End(ba));
        }
    }

    // c2ss.ReqGetTaskAward { byte task_type, byte pos }: the task at pos of that type, if finished and not yet taken,
    // gives its reward (RewardID 4 coins, 3 diamonds) and is done: ss2c.NotifyCharModification and ss2c.RepTaskChange
    // { byte updata_event (award), uint taskID, TaskInfo2c info (the task, now finished) }. Otherwise nothing.
    static void ReqGetTaskAward(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte type, pos;
        bin.Get_(out type);
        bin.Get_(out pos);
        ServerTask task = Of(character).Tasks.Find(t => t.Pos == pos && t.MainType == type);
        if (task == null || task.State != TaskState.kTaskStateCanGet)
            return;
        task.State = TaskState.kTaskStateFinish;
        client.Reply(CharModification(new List<byte[]> { Credit(character, task.RewardId, task.RewardValue) }));
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_TASK_CHANGE);
        ba.Put((byte)TaskUpdataEvent.kAccdClientAward);
        ba.Put(task.Id);
        PutTask(ba, task);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.ReqGetAchievementAward { byte achievement_type, byte award_progress }: the next stage of that achievement
    // type, once reached, gives its reward (Achievement.xml RewardType 3 diamonds, 4 coins) and moves on:
    // ss2c.NotifyCharModification and ss2c.RepAchievementChange { byte type, byte updata_event (praise stage), uint stage }.
    static void ReqGetAchievementAward(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte type, progress;
        bin.Get_(out type);
        bin.Get_(out progress);
        State state = Of(character);
        byte drawn = Drawn(state, type);
        XmlElement stage = Rows("Achievement.xml", "Achievement").Find(e =>
            UInt(e.GetAttribute("MainType")) == type && UInt(e.GetAttribute("Progress")) == drawn);
        if (stage == null || Progress(character, type) < UInt(stage.GetAttribute("TargetValue")))
            return;
        state.Drawn[type] = ++drawn;
        client.Reply(CharModification(new List<byte[]> {
            Credit(character, UInt(stage.GetAttribute("RewardType")), UInt(stage.GetAttribute("RewardValue"))) }));
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ACHIEVEMENT_CHANGE);
        ba.Put(type);
        ba.Put((byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PRAISE_AWARD_STAGE);
        ba.Put((uint)drawn);
        client.Reply(ServerPacket.End(ba));
    }

    // Adds coins (attribute 4) or diamonds (attribute 3) and returns the modification that says so.
    static byte[] Credit(ServerCharacter character, uint attribute, uint value)
    {
        if (attribute == 3)
        {
            character.Gold += value;
            return Mod(UnitModType.Type_Gold, BitConverter.GetBytes(character.Gold));
        }
        character.Copper += value;
        if (character.Copper > character.MaxCopper)
            character.MaxCopper = character.Copper;
        return Mod(UnitModType.Type_Copper, BitConverter.GetBytes(character.Copper));
    }

    static byte[] Mod(UnitModType type, byte[] value)
    {
        ByteArray mod = new ByteArray();
        mod.Put((ushort)type);
        mod.Put((byte)value.Length);
        mod.Put(value);
        return mod.GetData();
    }

    // ss2c.NotifyCharModification { ushort length (of the whole packet), ushort mod_count, mods }.
    static byte[] CharModification(List<byte[]> mods)
    {
        ByteArray body = new ByteArray();
        foreach (byte[] mod in mods)
            body.Put(mod);
        byte[] data = body.GetData();
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + data.Length));
        ba.Put((ushort)mods.Count);
        ba.Put(data);
        return ServerPacket.End(ba);
    }

    static readonly Dictionary<string, List<XmlElement>> s_Rows = new Dictionary<string, List<XmlElement>>();

    // The rows of a data file of Resources/ (the files the game's DataConfig classes read).
    internal static List<XmlElement> Rows(string file, string root)
    {
        List<XmlElement> rows;
        lock (s_Rows)
        {
            if (s_Rows.TryGetValue(file, out rows))
                return rows;
            rows = new List<XmlElement>();
            string path = Path.Combine(UnityEngine.Resources.Folder, file);
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlNode node in doc.SelectSingleNode(root).ChildNodes)
                    if (node is XmlElement)
                        rows.Add((XmlElement)node);
            }
            return s_Rows[file] = rows;
        }
    }

    static uint UInt(string s)
    {
        uint v;
        return uint.TryParse(s, out v) ? v : 0;
    }

    static uint[] UInts(string s, char separator)
    {
        string[] parts = s.Split(separator);
        uint[] values = new uint[parts.Length];
        for (int i = 0; i < parts.Length; ++i)
            values[i] = UInt(parts[i]);
        return values;
    }
}
