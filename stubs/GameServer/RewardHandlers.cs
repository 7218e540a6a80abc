// Stand-in for the game's server: the rewards that a character takes once. c2ss.ReqChaterReward { byte rule_idx
// (ChaterGift.xml ID) }: the career chapter's star chest, once all its levels (Instance.xml Campaign, SubType the
// chapter) have their five stars -> its gifts (GiftType 0: GiftID 4 coins, 3 diamonds; 1 a car; 3 an item), the chapter's
// bit in chater_reward_flag (ss2c.NotifyCharModification) and ss2c.RepCarrerChaterReward { byte is_success }.
// c2ss.ReqClassicalItegralReward { byte instance_rule_type }: the classic map's total-score reward of that rule, once,
// from a total of 6 -> the coins of its Rank.xml row (MainType 3, ExType the rule, Rank the total's range), the rule's
// bit in has_exchange_classical_integral and ss2c.RepClassicalModelReward { byte is_success }. Refused: is_success 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;
using zenvodor.app.scene;
using zenvodor.app.unit;
using zenvodor.protocol;

public static class RewardHandlers
{
    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CHATER_REWARD, ReqChaterReward);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD, ReqClassicalItegralReward);
    }

    static void ReqChaterReward(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte ruleIdx;
        bin.Get_(out ruleIdx);
        XmlElement gift = ActivityHandlers.Rows("ChaterGift.xml", "ChaterGift").Find(e => e.GetAttribute("ID") == ruleIdx.ToString());
        uint chapter = gift == null ? 0 : UInt(gift.GetAttribute("Chapter_ID"));
        uint mask = chapter == 0 ? 0 : 1u << (int)(chapter - 1);
        int levels = 0, stars = 0;
        foreach (XmlElement level in ResultHandlers.Levels().Values)
        {
            if (level.GetAttribute("MainType") != CompetitionType.Campaign.ToString() || UInt(level.GetAttribute("SubType")) != chapter)
                continue;
            levels++;
            stars += ResultHandlers.Stars(character, UInt(level.GetAttribute("ID")));
        }
        bool success = mask != 0 && levels > 0 && stars >= levels * 5 && (character.ChaterRewardFlag & mask) == 0;
        if (success)
        {
            character.ChaterRewardFlag |= mask;
            uint[] types = UInts(gift.GetAttribute("GiftType"));
            uint[] ids = UInts(gift.GetAttribute("GiftID"));
            uint[] values = UInts(gift.GetAttribute("GiftValue"));
            for (int i = 0; i < types.Length && i < ids.Length && i < values.Length; ++i)
            {
                if ((RewardType)types[i] == RewardType.CAR)
                    ShopHandlers.Gain(client, 5, ids[i]);
                else if ((RewardType)types[i] == RewardType.ATTR || (RewardType)types[i] == RewardType.ITEM)
                    ShopHandlers.Gain(client, ids[i], values[i]);
            }
            client.Reply(ShopHandlers.MoneyModification(character));
            client.Reply(Modification(UnitModType.Type_Chater_Reward_Flag, BitConverter.GetBytes(character.ChaterRewardFlag)));
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CARRER_CHATER_REWARD);
        ba.Put((byte)(success ? 1 : 0));
        client.Reply(ServerPacket.End(ba));
    }

    static void ReqClassicalItegralReward(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        byte rule;
        bin.Get_(out rule);
        // the flag's bit as the reward screen reads it (UIClassicRaceGetReward.HadGotReward)
        byte mask = (byte)(1 << (rule >= (byte)InstanceRuleType.IRT_CLASSICAL_SHORT && rule <= (byte)InstanceRuleType.IRT_CLASSICAL_FINAL
            ? rule - (byte)InstanceRuleType.IRT_CLASSICAL_SHORT : 0));
        uint total = ResultHandlers.ClassicTotal(character, rule);
        XmlElement row = ActivityHandlers.Rows("Rank.xml", "Rank").Find(e =>
        {
            uint[] rank = UInts(e.GetAttribute("Rank"));
            return UInt(e.GetAttribute("MainType")) == (uint)CompetitionType.CT_CLASSICAL && UInt(e.GetAttribute("ExType")) == rule
                && (rank.Length == 1 ? total == rank[0] : rank.Length == 2 && total >= rank[0] && total <= rank[1]);
        });
        bool success = total >= 6 && row != null && (character.ExchangeClassicalIntegral & mask) == 0;
        if (success)
        {
            character.ExchangeClassicalIntegral |= mask;
            ShopHandlers.Gain(client, UInts(row.GetAttribute("RewardType"))[0], UInts(row.GetAttribute("RewardValue"))[0]);
            client.Reply(ShopHandlers.MoneyModification(character));
            client.Reply(Modification(UnitModType.Type_ExchangeClassicFlag, new byte[] { character.ExchangeClassicalIntegral }));
        }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CLASSIACL_MODEL_REWARD);
        ba.Put((byte)(success ? 1 : 0));
        client.Reply(ServerPacket.End(ba));
    }

    // ss2c.NotifyCharModification { ushort length (of the whole packet), ushort mod_count (1), { ushort UnitModType, byte size, value } }.
    static byte[] Modification(UnitModType type, byte[] value)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_NOTIFY_CHAR_MODIFICATION);
        ba.Put((ushort)(PacketBase.HEAD_SIZE + 2 + 2 + 3 + value.Length));
        ba.Put((ushort)1);
        ba.Put((ushort)type);
        ba.Put((byte)value.Length);
        ba.Put(value);
        return ServerPacket.End(ba);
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
        return Array.ConvertAll(s.Split(','), UInt);
    }
}
