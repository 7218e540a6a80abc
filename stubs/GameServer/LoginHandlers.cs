// Stand-in for the game's server: the login sequence. Each handler reads the request in
// the layout that the game's c2fep/c2ls/c2ws ToBin writes and answers in the layout that the fep2c/ls2c/ws2c/ss2c
// FromBin reads.
using System;
using Net;
using zenvodor.protocol.login;

public static class LoginHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ENCRYPT_INFO, ReqEncryptInfo);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_LOGIN_INFO_LOG, ReqLoginInfoLog);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_HEART_BEAT, ReqHeartBeat);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_LOGIN, ReqLogin);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CHARACTER_LIST, ReqCharacterList);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CREATE_CHARACTER, ReqCreateCharacter);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ENTERGAME, ReqEnterGame);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_ENTER_SCENE, EnterScene);
    }

    // c2fep.ReqEncryptInfo (no fields) -> fep2c.RepEncryptInfo { uint key }; the packets after it are encrypted.
    static void ReqEncryptInfo(GameClient client, ByteArray bin)
    {
        uint key = (uint)(0x9E3779B1u * (uint)client.ConnectionIndex);
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ENCRYPT_INFO);
        ba.Put(key);
        client.Reply(ServerPacket.End(ba));
        client.SetKey(key);
    }

    // c2fep.ReqLoginInfoLog { machine_no[61], client_version[33] }: no answer.
    static void ReqLoginInfoLog(GameClient client, ByteArray bin)
    {
    }

    // the heart beat (no fields) -> fep2c.RepHeartBeat (no fields).
    static void ReqHeartBeat(GameClient client, ByteArray bin)
    {
        client.Reply(ServerPacket.End(ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_HEART_BEAT)));
    }

    // c2fep.ReqLogin { client_version[33], ushort data_len, data[data_len] } -> fep2c.RepLogin { byte login_result, uint ip }.
    // The first ReqLogin names the account; the answer LOGIN_3RD_NEED_USER_CREATE asks for the credential (the MD5 of
    // the password, or the portal's name+token form), which the second ReqLogin carries: an unknown account is
    // registered with it, a known one must match it.
    static void ReqLogin(GameClient client, ByteArray bin)
    {
        string clientVersion = bin.GetStringData(33);
        ushort dataLen;
        bin.Get_(out dataLen);
        byte[] data = bin.GetByteArray_(dataLen);

        LoginResult result;
        if (client.PendingAccountName == null)
        {
            client.PendingAccountName = CString(data, 0, data.Length);
            result = LoginResult.LOGIN_3RD_NEED_USER_CREATE;
        }
        else
        {
            string name = client.PendingAccountName;
            string credential = Convert.ToBase64String(data);
            client.PendingAccountName = null;
            ServerAccount account;
            if (!client.World.Accounts.TryGetValue(name, out account))
            {
                account = new ServerAccount();
                account.AccountId = (uint)client.World.Accounts.Count + 1;
                account.Name = name;
                account.Credential = credential;
                client.World.Accounts.Add(name, account);
            }
            if (account.Credential == credential)
            {
                client.Account = account;
                result = LoginResult.LOGIN_RESULT_SUCCESS;
            }
            else
            {
                result = LoginResult.LOGIN_RESULT_INVALIDPASSWD;
            }
        }

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_LOGIN);
        ba.Put((byte)result);
        ba.Put(client.RemoteIp);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ls.ReqCharacterList (no fields) -> ls2c.RepCharacterList { byte char_count, CharacterBase[] { uint char_id,
    // name[25], uint flags }, byte last_sel_idx }.
    static void ReqCharacterList(GameClient client, ByteArray bin)
    {
        if (client.Account == null)
            return;
        client.Reply(CharacterList(client.Account));
    }

    static byte[] CharacterList(ServerAccount account)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CHARACTER_LIST);
        ba.Put((byte)account.Characters.Count);
        foreach (ServerCharacter character in account.Characters)
        {
            ba.Put(character.CharId);
            ba.Put(character.Name, 25);
            ba.Put(character.Flags);
        }
        ba.Put(account.LastSelIdx);
        return ServerPacket.End(ba);
    }

    // c2ls.ReqCreateCharacter { name[25] } -> ls2c.RepCreateCharacter { byte e_result }; on success the new
    // character list follows (NetGameFlow enters the game from it).
    static void ReqCreateCharacter(GameClient client, ByteArray bin)
    {
        if (client.Account == null)
            return;
        string name = bin.GetStringData(25);
        byte result;
        if (name.Length == 0)
            result = 2;     // eRESULT_FAIL
        else if (client.World.FindCharacterByName(name) != null)
            result = 1;     // eRESULT_FAIL_DUPLICATION_NAME
        else
            result = 0;     // eRESULT_SUCCESS

        if (result == 0)
        {
            client.World.CreateCharacter(client.Account, name, 0);
            client.Account.LastSelIdx = (byte)(client.Account.Characters.Count - 1);
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CREATE_CHARACTER);
        ba.Put(result);
        client.Reply(ServerPacket.End(ba));
        if (result == 0)
            client.Reply(CharacterList(client.Account));
    }

    // c2ws.ReqEnterGame { uint char_idx } (a char_id) -> ws2c.RepEnterGame { byte result }.
    static void ReqEnterGame(GameClient client, ByteArray bin)
    {
        uint charId;
        bin.Get_(out charId);
        byte result = 1;    // RESULT_FAIL
        if (client.Account != null)
        {
            for (int i = 0; i < client.Account.Characters.Count; ++i)
            {
                if (client.Account.Characters[i].CharId == charId)
                {
                    client.Character = client.Account.Characters[i];
                    client.Account.LastSelIdx = (byte)i;
                    result = 0;     // RESULT_SUCCESS
                }
            }
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ENTERGAME);
        ba.Put(result);
        client.Reply(ServerPacket.End(ba));
    }

    // c2ws.EnterScene (no fields) -> ss2c.CharacterInfo, ss2c.NotifyRaceCarList (the cars are sent at login), ss2c.NotifyCarGirlList,
    // then ss2c.EnterScene { Location { uint scene_type_idx, uint scene_obj_idx }, CreateInstanceRule { byte } }, then what
    // the main scene waits for (SceneHandlers.SceneResLoaded).
    static void EnterScene(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;

        ByteArray info = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_CHARACTER_INFO);
        info.Put(client.Account.LastLoginIp);
        PutCharacterInfoForClient(info, character);
        client.Reply(ServerPacket.End(info));
        client.Account.LastLoginIp = client.RemoteIp;

        client.Reply(CarHandlers.RaceCarList(character));
        client.Reply(ItemGirlHandlers.GirlList(character));
        ActivityHandlers.SendLists(client);

        ByteArray scene = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
        scene.Put(character.SceneTypeIdx);
        scene.Put(character.SceneObjIdx);
        scene.Put((byte)0);     // CreateInstanceRule.sub_rule_type
        client.Reply(ServerPacket.End(scene));
        SceneHandlers.SceneResLoaded(client.Server, client);
        SocialHandlers.EnterGame(client);
    }

    // zenvodor.app.unit.CharacterInfoForClient, in the order of its FromBin.
    static void PutCharacterInfoForClient(ByteArray ba, ServerCharacter c)
    {
        ba.Put(c.CharId);
        ba.Put(c.Name, 25);
        ba.Put(c.Flags);
        ba.Put(c.AccountId);
        ba.Put(c.PicId);
        ba.Put(c.Gold);
        ba.Put(c.Copper);
        ba.Put(c.MaxCopper);
        ba.Put((ushort)0);      // title
        ba.Put((ushort)0);      // title_max
        ba.Put(c.Physical);
        ba.Put(c.VipLevel);
        ba.Put(c.Cup);
        ba.Put((uint)0);        // car_team_idx
        ba.Put((uint)0);        // total_star
        ba.Put((uint)0);        // total_buy_diamond
        ba.Put((byte)0);        // be_present_energy_count
        ba.Put((uint)0);        // online_record_day
        ba.Put(ActivityHandlers.LastEnterDayCount(c));
        ba.Put((uint)0);        // vip_verify_day
        ba.Put((uint)0);        // morale
        ba.Put(ActivityHandlers.OnlineAwards(c));
        ba.Put((byte)0);        // vip_online_awards
        ba.Put((byte)0);        // vacation_online_awards
        ba.Put(c.VipRewardFlag);
        ba.Put((byte)0);        // treasure_box_free_count
        ba.Put(c.DriveLevels[0]);    // reaction_level
        ba.Put(c.DriveLevels[1]);    // control_level
        ba.Put(c.DriveLevels[2]);    // drift_level
        ba.Put(c.DriveLevels[3]);    // injection_two_level
        ba.Put(c.DriveLevels[4]);    // injection_ultimate_level
        ba.Put((ushort)0);      // treasure_step_count
        ba.Put((uint)0);        // treasure_play_count
        ba.Put((ushort)0);      // treasure_free_count
        ba.Put((ushort)0);      // treasure_honour_count
        ba.Put((byte)0);        // cost_gift_count
        ba.Put((uint)0);        // instance_backup_id
        ba.Put((uint)0);        // last_update_physical_time
        ba.Put((uint)0);        // cur_server_time_sec
        ba.Put((uint)0);        // instance_backup_duration
        ba.Put(c.BuyPhysicalCount);
        ba.Put((byte)0);        // physical_auto_recover_count
        ba.Put(c.SelectDriveLevels[0]);  // select_reaction_level
        ba.Put(c.SelectDriveLevels[1]);  // select_control_level
        ba.Put(c.SelectDriveLevels[2]);  // select_drift_level
        ba.Put(c.SelectDriveLevels[3]);  // select_injection_two_level
        ba.Put(c.SelectDriveLevels[4]);  // select_injection_ultimate_level
        ba.Put((uint)0);        // pvp_score
        ba.Put((uint)0);        // pvp_total_times
        ba.Put((uint)0);        // pvp_win_times
        ba.Put((ushort)0);      // hand_award_step
        ba.Put(c.ChaterRewardFlag);
        ba.Put((uint)0);        // car_team_period
        ba.Put((uint)0);        // honor
        ba.Put((uint)0);        // realm_idx
        ba.Put((uint)0);        // classical_total_score
        ba.Put((byte)0);        // vip_card_lv
        ba.Put((uint)0);        // vip_card_end_time
        ba.Put(false);          // has_rec_vip_card_reward
        ba.Put(ActivityHandlers.CodeKeyFlag(c));
        ba.Put((uint)0);        // noble_gift_lv
        ba.Put(c.CreateTime);
        ba.Put((byte)0);        // lottery_free_count
        ba.Put((byte)0);        // lottery_copper_count
        ba.Put((uint)0);        // lottery_op_time
        ba.Put(ActivityHandlers.ActiveSum(c));
        ba.Put(ActivityHandlers.ActiveAwardFlag(c));
        ba.Put(FleetHandlers.GroupOf(c));   // group
        ba.Put((uint)0);        // group_gift_flag
        ba.Put(c.ExchangeClassicalIntegral);
        ba.Put(c.SignName, 91);     // sign_name
        ba.Put(c.ClientSettings.ToBin());   // bin_client_settings
        ba.appendMargin(32);    // decalsFlagData.flagList
    }

    static string CString(byte[] data, int offset, int count)
    {
        int end = Array.IndexOf(data, (byte)0, offset, count);
        if (end < 0)
            end = offset + count;
        return System.Text.Encoding.UTF8.GetString(data, offset, end - offset);
    }
}
