// Stand-in for the game's server: friends (search, details, add/remove, energy gifts), mails with attachments, game
// notices with their rewards, and chat relayed to the connected players, in the layouts that the game's c2ss/ss2c classes write and read.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Net;
using zenvodor.app.chat;
using zenvodor.app.game_notice;
using zenvodor.app.mail;
using zenvodor.app.unit;
using zenvodor.protocol;

public static class SocialHandlers
{
    // One player's friends, mails and gifts of the day; kept beside the world, by character id.
    class Social
    {
        public readonly List<uint> Friends = new List<uint>();
        public readonly List<ServerMail> Mails = new List<ServerMail>();
        public readonly List<uint> PresentedToday = new List<uint>();
        public byte BeGivenToday;
        public int Day = -1;
        public uint City;
        public readonly List<uint> AwardedNotices = new List<uint>();
    }

    class ServerMail
    {
        public ulong MessageIdx;
        public byte MessageType;
        public uint Sender;
        public string SenderName;
        public byte AvatarIdx;
        public readonly List<byte> CharModTypes = new List<byte>();
        public readonly List<uint> CharModValues = new List<uint>();
        public DateTime SendTime;
        public bool Read;
    }

    // A game notice and the reward (one character attribute) that each character can take from it once.
    class ServerNotice
    {
        public uint NoticeIdx;
        public string Title;
        public UnitModType RewardType;
        public uint RewardValue;
    }

    class SocialWorld
    {
        public readonly Dictionary<uint, Social> Players = new Dictionary<uint, Social>();
        public ulong NextMailIdx = 1;
        // The game's Resources/Notice.xml names no notice: these are the server's own.
        public readonly List<ServerNotice> Notices = new List<ServerNotice>
        {
            new ServerNotice { NoticeIdx = 1, Title = "Welcome to the race", RewardType = UnitModType.Type_Copper, RewardValue = 2000 },
            new ServerNotice { NoticeIdx = 2, Title = "Opening gift", RewardType = UnitModType.Type_Gold, RewardValue = 20 },
            new ServerNotice { NoticeIdx = 3, Title = "Full tank for the weekend", RewardType = UnitModType.Type_Physical, RewardValue = 10 },
        };
    }

    static readonly ConditionalWeakTable<ServerWorld, SocialWorld> s_Worlds = new ConditionalWeakTable<ServerWorld, SocialWorld>();

    // NotifyNoticeAwardResult.result_type: ECharNoticeAwardResultType.ECNART_INVALID for a refused claim, this when done.
    const byte NoticeAwarded = 1;

    // DataSet.xml Friend/Given: times a player can be given energy a day; the gift is one energy (UnitModType 7).
    const byte BeGivenCount = 10;
    const uint PresentEnergy = 1;
    const int MaxMails = 50;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_FRIEND_OPERATOR, ReqFriendOP);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_PLAYER_DETAIL_INFO, ReqPlayerDetailInfo);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_SEARCH_PLAYER, ReqSearchPlayer);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_PRESENT_ENERGY, ReqPresentEnergy);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CHAR_NAME_LIST, ReqCharNameList);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CHANE_CITY, ReqChangeCity);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_MAIL_LIST, ReqMailList);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_READ_MAIL, ReqReadMail);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_TAKE_MAIL, ReqTakeMail);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_DELETE_MAIL, ReqDeleteMail);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_GET_CHAR_NOTICE_LIST, ReqGetCharNoticeList);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_NOTICE_AWARD, ReqGetNoticeAward);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CHAT, ReqChat);
    }

    static Social Of(GameClient client, uint charId)
    {
        SocialWorld world = s_Worlds.GetOrCreateValue(client.World);
        Social social;
        if (!world.Players.TryGetValue(charId, out social))
        {
            social = new Social();
            world.Players.Add(charId, social);
        }
        // the gifts are counted per day
        int day = DateTime.Now.DayOfYear;
        if (social.Day != day)
        {
            social.Day = day;
            social.PresentedToday.Clear();
            social.BeGivenToday = 0;
        }
        return social;
    }

    static ServerCharacter FindCharacter(GameClient client, uint charId)
    {
        foreach (ServerAccount account in client.World.Accounts.Values)
            foreach (ServerCharacter character in account.Characters)
                if (character.CharId == charId)
                    return character;
        return null;
    }

    // The clients that play charId now.
    static List<GameClient> Online(GameClient client, uint charId)
    {
        List<GameClient> list = new List<GameClient>();
        foreach (GameClient other in client.Server.Clients)
            if (other.Character != null && other.Character.CharId == charId)
                list.Add(other);
        return list;
    }

    // Sent when a character enters the game: the friend list (ss2c.RepFriendListDetailList, 32 a packet) and the
    // mail count.
    public static void EnterGame(GameClient client)
    {
        ServerCharacter character = client.Character;
        Social social = Of(client, character.CharId);
        int sent = 0;
        do
        {
            int count = Math.Min(32, social.Friends.Count - sent);
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_FRIEND_DETAIL_INFO);
            ba.Put((byte)(sent + count == social.Friends.Count ? 1 : 0));
            ba.Put((ushort)count);
            for (int i = 0; i < count; ++i)
                PutFriend(ba, client, character, FindCharacter(client, social.Friends[sent + i]));
            client.Reply(ServerPacket.End(ba));
            sent += count;
        } while (sent < social.Friends.Count);
        client.Reply(MailCount(social));
    }

    // ss2c.FriendlistForClient, in the order of its FromBin; be_present: the viewer gave this friend energy today.
    static void PutFriend(ByteArray ba, GameClient client, ServerCharacter viewer, ServerCharacter friend)
    {
        Social social = Of(client, friend.CharId);
        ba.Put(friend.CharId);
        ba.Put((uint)0);                    // worth
        ba.Put(friend.Cup);
        ba.Put(social.BeGivenToday);
        ba.Put((uint)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
        ba.Put((byte)(Of(client, viewer.CharId).PresentedToday.Contains(friend.CharId) ? 1 : 0));
        ba.Put((uint)0);                    // pvp_score
        ba.Put(friend.VipLevel);
        ba.Put((byte)0);                    // carrer_open_idx
        ba.Put((uint)0);                    // classical_total
        ba.Put(friend.PicId);
        ba.Put(friend.Name, 25);
    }

    // c2ss.ReqFriendOP { byte is_finish, byte op_type, ushort count, uint char_id[count] } -> ss2c.RepFriendOPResult
    // { byte opt_type, FriendlistForClient } for each one done. Adding someone who has not added you back puts a friend
    // request mail (EMailContentType.FRIEND_ASK_ACCEPT) into their box.
    static void ReqFriendOP(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte isFinish, opType;
        ushort count;
        bin.Get_(out isFinish);
        bin.Get_(out opType);
        bin.Get_(out count);
        Social social = Of(client, character.CharId);
        for (int i = 0; i < count; ++i)
        {
            uint charId;
            bin.Get_(out charId);
            ServerCharacter other = FindCharacter(client, charId);
            if (other == null || other == character)
                continue;
            if ((FriendOperatorType)opType == FriendOperatorType.AddFriend)
            {
                if (social.Friends.Contains(charId) || social.Friends.Count >= 50)
                    continue;
                social.Friends.Add(charId);
                Social otherSocial = Of(client, charId);
                if (!otherSocial.Friends.Contains(character.CharId)
                    && !otherSocial.Mails.Exists(m => m.MessageType == (byte)EMailContentType.FRIEND_ASK_ACCEPT && m.Sender == character.CharId))
                    SendMail(client, other, (byte)EMailContentType.FRIEND_ASK_ACCEPT, character, 0, 0);
            }
            else if ((FriendOperatorType)opType == FriendOperatorType.RemoveFriend)
            {
                if (!social.Friends.Remove(charId))
                    continue;
            }
            else
            {
                continue;
            }
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_FRIEND_OP_RESULT);
            ba.Put(opType);
            PutFriend(ba, client, character, other);
            client.Reply(ServerPacket.End(ba));
        }
    }

    // ss2c.PlayerDetailInfo, in the order of its FromBin; the cars as BinLookRaceCarData, no achievements, girls or
    // colours.
    static byte[] PlayerDetail(byte opType, ServerCharacter c)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO);
        ba.Put(opType);
        ba.Put(c.CharId);
        ba.Put(c.Cup);
        ba.Put((uint)0);        // morale
        ba.Put((uint)0);        // pvp_times
        ba.Put((uint)0);        // pvp_win_time
        ba.Put((uint)0);        // pvp_score
        ba.Put(c.PicId);
        ba.Put(c.VipLevel);
        ba.Put((ushort)0);      // gold_crown
        ba.Put((ushort)0);      // silver_crown
        ba.Put((ushort)0);      // copper_crown
        ba.Put(c.Name, 25);
        ba.Put(c.SignName, 91);     // sign_name
        ba.Put((ushort)0);      // BinLookAchievementData.count
        ba.Put((byte)c.Cars.Count);
        foreach (ServerCar car in c.Cars)
        {
            ba.Put(car.TemplateIdx);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < car.ModuleTypes.Length ? car.ModuleTypes[i] : 0u);
            for (int i = 0; i < 6; ++i)
                ba.Put(i < car.PartTypes.Length ? car.PartTypes[i] : 0u);
        }
        ba.Put((byte)0);        // BinLookCarGirlData.count
        ba.Put((byte)0);        // BinLookRaceCarColorInfo.count
        return ServerPacket.End(ba);
    }

    // c2ss.ReqPlayerDetailInfo { uint char_id, byte op_type } -> ss2c.RepPlayerDetailInfo with op_type 0.
    static void ReqPlayerDetailInfo(GameClient client, ByteArray bin)
    {
        uint charId;
        bin.Get_(out charId);
        ServerCharacter other = FindCharacter(client, charId);
        if (client.Character == null || other == null)
            return;
        client.Reply(PlayerDetail(0, other));
    }

    // c2ss.ReqSearchPlayer { uint char_id } -> ss2c.RepPlayerDetailInfo with op_type 1; for an unknown id an empty one
    // (char_id 0, no name: nobody).
    static void ReqSearchPlayer(GameClient client, ByteArray bin)
    {
        if (bin.Length - bin.mRP < 4)   // c2ss.ReqFriendSpecialData, which shares the id 5319
        {
            CompetitionHandlers.ReqFriendSpecialData(client, bin);
            return;
        }
        uint charId;
        bin.Get_(out charId);
        ServerCharacter other = FindCharacter(client, charId);
        if (client.Character == null)
            return;
        client.Reply(PlayerDetail(1, other ?? new ServerCharacter { Name = string.Empty }));
    }

    // c2ss.ReqPresentEnergy { uint char_id } -> ss2c.RepPresentResult { byte result, uint char_idx }: once a day to each
    // friend, and a player receives at most BeGivenCount a day; the energy goes as a mail with the energy attached.
    static void ReqPresentEnergy(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        uint charId;
        bin.Get_(out charId);
        if (character == null)
            return;
        ServerCharacter other = FindCharacter(client, charId);
        Social social = Of(client, character.CharId);
        PresentResult result;
        if (other == null)
            result = PresentResult.receiver_not_exit;
        else if (social.PresentedToday.Contains(charId))
            result = PresentResult.AlreadyPresent;
        else if (Of(client, charId).BeGivenToday >= BeGivenCount)
            result = PresentResult.BeGivenFull;
        else
        {
            result = PresentResult.Success;
            social.PresentedToday.Add(charId);
            Of(client, charId).BeGivenToday++;
            SendMail(client, other, 0, character, (byte)UnitModType.Type_Physical, PresentEnergy);
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_PRESENT_RESULT);
        ba.Put((byte)result);
        ba.Put(charId);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ss.ReqCharNameListBase { ushort count, uint char_id[count] } -> ss2c.RepGlobalNameInitListBase { byte is_finish,
    // ushort amount, { uint char_idx, byte pic_id, name[25] }[amount] }, 25 a packet, for the ids that exist.
    static void ReqCharNameList(GameClient client, ByteArray bin)
    {
        ushort count;
        bin.Get_(out count);
        List<ServerCharacter> found = new List<ServerCharacter>();
        for (int i = 0; i < count; ++i)
        {
            uint charId;
            bin.Get_(out charId);
            ServerCharacter c = FindCharacter(client, charId);
            if (c != null)
                found.Add(c);
        }
        for (int sent = 0; sent < found.Count; sent += 25)
        {
            int n = Math.Min(25, found.Count - sent);
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_GLOBAL_NAME_INIT_LIST);
            ba.Put((byte)(sent + n == found.Count ? 1 : 0));
            ba.Put((ushort)n);
            for (int i = sent; i < sent + n; ++i)
            {
                ba.Put(found[i].CharId);
                ba.Put(found[i].PicId);
                ba.Put(found[i].Name, 25);
            }
            client.Reply(ServerPacket.End(ba));
        }
    }

    // c2ss.ReqChangeCity { uint city_idx }: kept, no answer.
    static void ReqChangeCity(GameClient client, ByteArray bin)
    {
        uint city;
        bin.Get_(out city);
        if (client.Character != null)
            Of(client, client.Character.CharId).City = city;
    }

    // A mail into the box of `to` (the oldest goes when the box is full); an online receiver gets the list and count.
    static void SendMail(GameClient client, ServerCharacter to, byte messageType, ServerCharacter from, byte charModType, uint charModValue)
    {
        SocialWorld world = s_Worlds.GetOrCreateValue(client.World);
        Social social = Of(client, to.CharId);
        ServerMail mail = new ServerMail();
        mail.MessageIdx = world.NextMailIdx++;
        mail.MessageType = messageType;
        mail.Sender = from.CharId;
        mail.SenderName = from.Name;
        mail.AvatarIdx = from.PicId;
        mail.SendTime = DateTime.Now;
        if (charModType != 0)
        {
            mail.CharModTypes.Add(charModType);
            mail.CharModValues.Add(charModValue);
        }
        if (social.Mails.Count >= MaxMails)
            social.Mails.RemoveAt(0);
        social.Mails.Add(mail);
        foreach (GameClient other in Online(client, to.CharId))
        {
            other.Push(MailList(new List<ServerMail> { mail }));
            other.Push(MailCount(social));
        }
    }

    // ss2c.RepMailList { ushort amount, RepMailListElem[] { ulong message_idx, byte message_type, uint sender,
    // sender_name[25], byte avatar_idx, byte item_type_count, uint create_item_type_idx[3], byte count_char_mod,
    // byte char_mod_type[3], SendTime { ushort year, byte month, day, hour, minute }, uint expire_time, uint flags } }.
    static byte[] MailList(List<ServerMail> mails)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_MAIL_LIST);
        ba.Put((ushort)mails.Count);
        foreach (ServerMail mail in mails)
        {
            ba.Put(mail.MessageIdx);
            ba.Put(mail.MessageType);
            ba.Put(mail.Sender);
            ba.Put(mail.SenderName, 25);
            ba.Put(mail.AvatarIdx);
            ba.Put((byte)0);            // item_type_count
            for (int i = 0; i < 3; ++i)
                ba.Put((uint)0);
            ba.Put((byte)mail.CharModTypes.Count);
            for (int i = 0; i < 3; ++i)
                ba.Put(i < mail.CharModTypes.Count ? mail.CharModTypes[i] : (byte)0);
            ba.Put((ushort)mail.SendTime.Year);
            ba.Put((byte)mail.SendTime.Month);
            ba.Put((byte)mail.SendTime.Day);
            ba.Put((byte)mail.SendTime.Hour);
            ba.Put((byte)mail.SendTime.Minute);
            ba.Put((uint)0);            // expire_time
            ba.Put((uint)0);            // flags
        }
        return ServerPacket.End(ba);
    }

    // ss2c.NotifyMailCount { ushort total_mail_count, ushort unread_mail_count }.
    static byte[] MailCount(Social social)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_MAIL_COUNT);
        ba.Put((ushort)social.Mails.Count);
        ba.Put((ushort)social.Mails.FindAll(m => !m.Read).Count);
        return ServerPacket.End(ba);
    }

    static ServerMail FindMail(Social social, ulong messageIdx)
    {
        return social.Mails.Find(m => m.MessageIdx == messageIdx);
    }

    // c2ss.ReqMailList (no fields) -> ss2c.RepMailList and ss2c.NotifyMailCount.
    static void ReqMailList(GameClient client, ByteArray bin)
    {
        if (client.Character == null)
            return;
        Social social = Of(client, client.Character.CharId);
        client.Reply(MailList(social.Mails));
        client.Reply(MailCount(social));
    }

    // c2ss.ReqReadMail { ulong mail_message_idx } -> ss2c.RepReadMail { ulong message_idx, byte message_type,
    // ReadMailNotice { byte message_type, byte item_count[3], byte attr_count[3] } } (the amount of each character
    // change the mail gives, in the order of the list's char_mod_type); the mail is read.
    static void ReqReadMail(GameClient client, ByteArray bin)
    {
        ulong messageIdx;
        bin.Get_(out messageIdx);
        if (client.Character == null)
            return;
        Social social = Of(client, client.Character.CharId);
        ServerMail mail = FindMail(social, messageIdx);
        if (mail == null)
            return;
        mail.Read = true;
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_READ_MAIL);
        ba.Put(mail.MessageIdx);
        ba.Put(mail.MessageType);
        ba.Put(mail.MessageType);
        ba.Put((byte)0);
        ba.Put((byte)0);
        ba.Put((byte)0);
        for (int i = 0; i < 3; ++i)
            ba.Put(i < mail.CharModValues.Count ? (byte)mail.CharModValues[i] : (byte)0);
        client.Reply(ServerPacket.End(ba));
        client.Reply(MailCount(social));
    }

    // c2ss.ReqTakeMail { ulong mail_message_idx, byte delete_mail } -> the attachments are added once (then the mail
    // has none), ss2c.NotifyCharModification of what changed, ss2c.RepMailCommand, and with delete_mail 1 the mail goes
    // (ss2c.ReqDeleteMail).
    static void ReqTakeMail(GameClient client, ByteArray bin)
    {
        ulong messageIdx;
        byte deleteMail;
        bin.Get_(out messageIdx);
        bin.Get_(out deleteMail);
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        Social social = Of(client, character.CharId);
        ServerMail mail = FindMail(social, messageIdx);
        if (mail == null)
            return;
        if (mail.CharModTypes.Count > 0)
        {
            ByteArray mods = new ByteArray();
            for (int i = 0; i < mail.CharModTypes.Count; ++i)
                PutCharMod(mods, character, (UnitModType)mail.CharModTypes[i], mail.CharModValues[i]);
            byte[] body = mods.GetData();
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
            ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + body.Length));
            ba.Put((ushort)mail.CharModTypes.Count);
            ba.Put(body);
            client.Reply(ServerPacket.End(ba));
            mail.CharModTypes.Clear();
            mail.CharModValues.Clear();
        }
        ByteArray command = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_MAIL_COMMAND);
        command.Put((byte)EMailCommandType.EONE_DEL);
        command.Put((byte)EMailCommandError.ENONE);
        command.Put(mail.MessageIdx);
        client.Reply(ServerPacket.End(command));
        if (deleteMail == 1)
            DeleteMails(client, social, new List<ulong> { mail.MessageIdx });
    }

    // One NotifyCharModification entry { ushort UnitModType, byte size, value } after adding `value`, in the sizes that
    // DataUserInfo reads.
    static void PutCharMod(ByteArray mods, ServerCharacter character, UnitModType type, uint value)
    {
        mods.Put((ushort)type);
        switch (type)
        {
            case UnitModType.Type_Physical:
                character.Physical += value;
                mods.Put((byte)1);
                mods.Put((byte)character.Physical);
                break;
            case UnitModType.Type_Copper:
                character.Copper += value;
                mods.Put((byte)8);
                mods.Put(character.Copper);
                break;
            case UnitModType.Type_Gold:
                character.Gold += value;
                mods.Put((byte)4);
                mods.Put((uint)character.Gold);
                break;
        }
    }

    // c2ss.ReqDeleteMail { ushort amount, ulong[amount] } -> ss2c.ReqDeleteMail { ushort amount, ulong[amount] } of the
    // ones deleted, and the count.
    static void ReqDeleteMail(GameClient client, ByteArray bin)
    {
        ushort amount;
        bin.Get_(out amount);
        List<ulong> ids = new List<ulong>();
        for (int i = 0; i < amount; ++i)
        {
            ulong id;
            bin.Get_(out id);
            ids.Add(id);
        }
        if (client.Character == null)
            return;
        DeleteMails(client, Of(client, client.Character.CharId), ids);
    }

    static void DeleteMails(GameClient client, Social social, List<ulong> ids)
    {
        List<ulong> deleted = new List<ulong>();
        foreach (ulong id in ids)
        {
            ServerMail mail = FindMail(social, id);
            if (mail == null)
                continue;
            social.Mails.Remove(mail);
            deleted.Add(id);
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_DELETE_MAIL);
        ba.Put((ushort)deleted.Count);
        foreach (ulong id in deleted)
            ba.Put(id);
        client.Reply(ServerPacket.End(ba));
        client.Reply(MailCount(social));
    }

    // c2ss.ReqGetCharNoticeList (no fields) -> ss2c.NotifyNoticeList { ushort amount, { GameNoticeInfoDB { uint
    // notice_idx, byte status, title[61], byte award_type, uint award_idx, uint award_count }, byte get_type, uint cooldown }[amount] } and ss2c.NotifyCharNoticeList
    // { byte type (ECNGT_FULL), CharacterNotices { byte count, uint notice_idx[count] } } of the ones this character
    // took the reward of.
    static void ReqGetCharNoticeList(GameClient client, ByteArray bin)
    {
        if (client.Character == null)
            return;
        SocialWorld world = s_Worlds.GetOrCreateValue(client.World);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_GAME_NOTICE_LIST);
        ba.Put((ushort)world.Notices.Count);
        foreach (ServerNotice notice in world.Notices)
        {
            ba.Put(notice.NoticeIdx);
            ba.Put((byte)0);            // status
            ba.Put(notice.Title, 61);
            ba.Put((byte)EAwardType.CHAR_MOD);
            ba.Put((uint)notice.RewardType);
            ba.Put(notice.RewardValue);
            ba.Put((byte)ENoticeGetType.ENGTT_NONE);
            ba.Put((uint)0);            // cooldown
        }
        client.Reply(ServerPacket.End(ba));
        List<uint> awarded = Of(client, client.Character.CharId).AwardedNotices;
        ByteArray list = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST);
        list.Put((byte)ECharNoticeUpdateType.ECNGT_FULL);
        list.Put((byte)awarded.Count);
        foreach (uint idx in awarded)
            list.Put(idx);
        client.Reply(ServerPacket.End(list));
    }

    // c2ss.ReqGetNoticeAward { uint message_idx } -> once per character the notice's reward is added
    // (ss2c.NotifyCharModification of what changed), then ss2c.NotifyNoticeAwardResult { uint notice_idx,
    // byte result_type }; an unknown notice or one taken before is refused (ECNART_INVALID) and adds nothing.
    static void ReqGetNoticeAward(GameClient client, ByteArray bin)
    {
        uint noticeIdx;
        bin.Get_(out noticeIdx);
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ServerNotice notice = s_Worlds.GetOrCreateValue(client.World).Notices.Find(n => n.NoticeIdx == noticeIdx);
        Social social = Of(client, character.CharId);
        byte result = (byte)ECharNoticeAwardResultType.ECNART_INVALID;
        if (notice != null && !social.AwardedNotices.Contains(noticeIdx))
        {
            social.AwardedNotices.Add(noticeIdx);
            ByteArray mods = new ByteArray();
            PutCharMod(mods, character, notice.RewardType, notice.RewardValue);
            byte[] body = mods.GetData();
            ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
            ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + body.Length));
            ba.Put((ushort)1);
            ba.Put(body);
            client.Reply(ServerPacket.End(ba));
            result = NoticeAwarded;
        }
        ByteArray rep = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_GET_NOTICE_RESULT);
        rep.Put(noticeIdx);
        rep.Put(result);
        client.Reply(ServerPacket.End(rep));
    }

    // c2ss.ReqChat { uint chat_type, uint receiver_idx, ushort size, byte horn_type, ushort slot, byte chat_txt[61] }
    // -> ss2c.ChatInfo { uint chat_type, uint sender_idx, sender_name[25], uint guild_idx, ushort chat_size (the whole
    // packet), text } to the players in the game (a world line), to the sender and its online friends (a friend line) or
    // to the online members of the sender's fleet, which keeps the line for its chat list (a fleet line); the sender's own
    // line comes back to it as well. The faces travel in the text as {n}. Horn and system lines are not relayed here.
    static void ReqChat(GameClient client, ByteArray bin)
    {
        uint chatType, receiver;
        ushort size, slot;
        byte hornType;
        bin.Get_(out chatType);
        bin.Get_(out receiver);
        bin.Get_(out size);
        bin.Get_(out hornType);
        bin.Get_(out slot);
        string text = bin.GetStringData(61);
        ServerCharacter character = client.Character;
        if (character == null || text.Length == 0)
            return;
        if ((ChatType)chatType != ChatType.kWorldChat && (ChatType)chatType != ChatType.kFriendChat && (ChatType)chatType != ChatType.kGangChat)
            return;
        uint group = FleetHandlers.GroupOf(character);
        FleetHandlers.Fleet fleet = group == 0 ? null : FleetHandlers.Of(client.World).ById[group];
        if ((ChatType)chatType == ChatType.kGangChat)
        {
            if (fleet == null)
                return;
            fleet.ChatLines.Add(new FleetHandlers.ChatLine { Text = text, SenderId = character.CharId,
                SendTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), SenderName = character.Name });
        }

        byte[] txt = System.Text.Encoding.UTF8.GetBytes(text + "\0");
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_CHAT);
        ba.Put(chatType);
        ba.Put(character.CharId);
        ba.Put(character.Name, 25);
        ba.Put(group);              // guild_idx
        ba.Put((ushort)(49 + txt.Length));
        ba.Put(txt);
        byte[] packet = ServerPacket.End(ba);

        List<uint> friends = Of(client, character.CharId).Friends;
        foreach (GameClient other in client.Server.Clients)
        {
            if (other == client || other.Character == null)
                continue;
            if ((ChatType)chatType == ChatType.kFriendChat && !friends.Contains(other.Character.CharId))
                continue;
            if ((ChatType)chatType == ChatType.kGangChat && fleet.Find(other.Character.CharId) == null)
                continue;
            other.Push((byte[])packet.Clone());
        }
        client.Reply(packet);
    }
}
