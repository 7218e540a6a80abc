/*
 * Holds the client-side state of the player's own fleet as one lazily created shared object,
 * extending FleetInfo with funds, scores, rank and a member roster. Server messages feed it: Init
 * for a newly created team, UpdateData for a full snapshot, and join, quit, score and rank notices
 * for piecemeal changes. Adding or deleting a member through AddMember or DelMember also adjusts
 * member_count and managerNum. The current player's own entry is found by the logged-in user ID,
 * and the permission and funds checks at the bottom build on that lookup.
 */
using System.Collections.Generic;
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;
using UnityEngine;

public class FleetMyData : FleetInfo
{
    static FleetMyData m_instance = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards, so every
    /// caller reads and edits one shared roster.
    /// </summary>
    public static FleetMyData Instance()
    {
        if (m_instance == null)
        {
            m_instance = new FleetMyData();
        }
        return m_instance;
    }

    /// <summary>
    /// Compared against maintainCost and upgradeCost in isEnoughMaintain and isEnoughUpgrade.
    /// </summary>
    public uint fleet_funds;
    /// <summary>
    /// 车队本届开始时间
    /// </summary>
    public uint maintaining_time;

    public uint integer;//车队积分
    public uint fleet_integer;
    public uint rank;//排名
    public uint instance_num;
    public uint rankRefreshTime;
    /// <summary>
    /// Kept locally by the add and delete methods; neither server snapshot sets it.
    /// </summary>
    public uint managerNum;

    public string fleet_placard = string.Empty;

    public List<FleetMemberInfo> memberList = new List<FleetMemberInfo>();
    /// <summary>
    /// The creator is the only member, so the count starts at 1, the level at 1 and funds at 0.
    /// isSelf is never read, and memberList is left as it is.
    /// </summary>
    public void Init(CreateCarTeam data, bool isSelf)
    {
        if (data == null)
            return;
        member_count = 1;
        fleet_funds = 0;
        lv = 1;
        maintaining_time = data.maintaining_time;
        fleet_placard = string.Empty;
        fleet_id = data.team_idx;
        name = data.team_name;
        leader_id = data.master_char_idx;
        rank = data.rank;
        fleet_integer = data.show_integer;
        integer = data.integer;
        rankRefreshTime = data.rank_time_refresh;
        join_type = GroupJoinType.IMMED_JOIN;
        morale_index = 0;
    }
    /// <summary>
    /// member_count is taken from the server rather than from memberList.Count, so the two can
    /// differ until the roster is loaded; managerNum and memberList are not touched.
    /// </summary>
    public void UpdateData(TeamData data)
    {
        if (data == null)
            return;
        fleet_id = data.team_idx;
        fleet_funds = data.fleet_funds;
        lv = data.fleet_level;
        name = data.team_name;
        leader_id = data.master_char_idx;
        rank = data.rank;
        fleet_integer = data.show_integer;
        integer = data.integer;
        member_count = data.member_count;
        instance_num = data.instance_num;
        rankRefreshTime = data.rank_time_refresh;
        maintaining_time = data.maintaining_time;
        join_type = data.join_type;
        morale_index = data.morale_index;
        fleet_placard = data.fleet_placard;

        LogManager.Log("[服]车队信息 届数-----" + data.instance_num);
    }

    // 退出车队后清空数据
    public void resetData()
    {
        // Clears identity, rank and counters only; fleet_funds, lv, integer, placard,
        // maintaining_time and instance_num keep their old values.
        fleet_id = 0;
        name = null;
        fleet_integer = 0;
        leader_id = 0;
        rank = 0;
        member_count = 0;
        managerNum = 0;
        if(memberList != null)
            memberList.Clear();
    }

    public void InitMemeber()
    {
        // A new list replaces the old one, so any reference held elsewhere keeps the old entries.
        memberList = new List<FleetMemberInfo>();
        member_count = 0;
        managerNum = 0;
    }
    public FleetMemberInfo MemberJoin(NoticeMemberJoin data)
    {
        if (data == null)
            return null;
        // A seat holds one member; a join onto an occupied position is logged and ignored,
        // returning null.
        if (GetMemberData(data.join_position) != null)
        {
            Debug.LogError("[lena]fleet member join : join position had person");
            return null;
        }
        return AddMember(data.join_char_idx, data.name, data.join_position, data.avatar_idx,data.pvp_score,data.op_time);
    }
    public void MemberQuit(NoticeMemberQuit data)
    {
        if (data == null)
            return;
        // The notice carries the current leader id, so a departing leader is replaced before the
        // seat is removed.
        if (leader_id != data.master_char_idx)
        {
            leader_id = data.master_char_idx;
        }
        DelMember(data.quit_position);
    }

    public void MemberIntegerUpdate(MemberIntegerChange data)
    {
        if (data == null)
            return;
        instance_num = data.instance_num;
        // A nonzero isClear zeroes every member's branch scores and the team total before this
        // change is applied.
        if (data.isClear != 0)
        {
            ClearAllMemberInteger();
            integer = 0;
        }

        if (GetMemberData(data.member_position) == null)
        {
            Debug.LogError("[lena]MemberIntegerUpdate : pos not have person");
            return;
        }

        // The member total stays the sum of the branch scores: with branches 10 and 5 (total 15),
        // setting index 1 to 8 gives 15 - 5 = 10, then 10 + 8 = 18.
        uint old_int = GetMemberData(data.member_position).branch_integer[data.integer_index];
        GetMemberData(data.member_position).integer -= old_int;

        GetMemberData(data.member_position).branch_integer[data.integer_index] = data.member_integer;
        GetMemberData(data.member_position).integer += data.member_integer;
        integer = data.team_integer;
    }

    /// <summary>
    /// New members start with zero score and default permission, and count toward managerNum only
    /// if isManage reports true.
    /// </summary>
    FleetMemberInfo AddMember(uint id, string name, byte pos, byte pic_id,uint pvp_score ,uint op_time)
    {
        FleetMemberInfo member = new FleetMemberInfo();
        member.pos = pos;
        member.char_idx = id;
        member.name = name;
        member.avatar_idx = pic_id;
        member.pvp_score = pvp_score;
        member.op_time = op_time;

        member.integer = 0;

        member.purview_type = PurviewType.PURVIEW_DEFAULT;
        if (member.isManage)
        {
            managerNum += 1;
        }
        memberList.Add(member);
        member_count += 1;
        return member;
    }

    /// <summary>
    /// Keeps the permission already set on the member, and rejects null or an occupied seat.
    /// </summary>
    public void AddMember(FleetMemberInfo member)
    {
        if (member == null)
        {
            LogManager.LogError("AddMember -> member = null");
            return;
        }
        if (GetMemberData(member.pos) != null)
        {
            Debug.LogError("[lena]fleet member join : join position had person");
            return;
        }
        if (member.isManage)
        {
            managerNum += 1;
        }
        memberList.Add(member);
        member_count += 1;
    }

    /// <summary>
    /// Removes the first member at pos. When char_id is not -1 and does not match, nothing is
    /// removed; if no one sits at pos, an error is logged.
    /// </summary>
    public void DelMember(byte pos, int char_id = -1)
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].pos == pos)
            {
                if (char_id != -1)
                {
                    if (char_id != memberList[i].char_idx)
                    {
                        Debug.LogError("DelMember -> error -> char_id = " + char_id);
                        return;
                    }
                }
                if (memberList[i].isManage)
                {
                    managerNum -= 1;
                }
                memberList.RemoveAt(i);
                member_count -= 1;
                return;
            }
        }
        Debug.LogError("[lena]DelMember : pos not have person, pos = " + pos);
    }

    /// <summary>
    /// Only the ranking fields change.
    /// </summary>
    public void UpdateRankData(CarTeamRankData data)
    {
        if (data == null)
            return;
        fleet_integer = data.show_integer;
        rank = data.rank;
        rankRefreshTime = data.rank_time_refresh;

    }

    public void ChangeSelfDrawAwardState()
    {
        // Expects the current player to be in memberList; GetMyMemberData returns null otherwise.
        FleetMemberInfo data = GetMyMemberData;
        data.award_state = CarTeamAwardState.DREW_SEASON;
    }

    void ClearAllMemberInteger()
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            FleetMemberInfo member = memberList[i];
            if (member == null)
                continue;
            // Clears the first six branch scores of each member.
            for (int j = 0; j < 6; j++)
            {
                member.branch_integer[j] = 0;
            }
            member.integer = 0;
        }
    }

    public FleetMemberInfo GetMemberData(int pos)
    {
        // Positions outside 0–99 return null without searching; otherwise the first member at that
        // seat is returned.
        if (pos < 0 || pos >= 100)
            return null;
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].pos == pos)
                return memberList[i];
        }
        return null;
    }

    public FleetMemberInfo GetMemberData(uint char_id)
    {
        // Id 0 means no character and returns null.
        if (char_id == 0)
            return null;
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].char_idx == char_id)
                return memberList[i];
        }
        return null;
    }

    public FleetMemberInfo GetMyMemberData
    {
        get
        {
            // Searches again on every read, so it returns null while the player is absent from the
            // roster.
            return GetMemberData(DataUserManager.Singleton().GetUserInfo().ID);
        }
    }



    public bool isManager
    {
        get
        {
            // A player who is not in the roster is treated as having no manager rights.
            FleetMemberInfo member = GetMyMemberData;
            if (member == null)
            {
                return false;
            }
            else
            {
                return member.isManage;
            }
        }
    }
    public bool hasPower
    {
        get
        {
            // Like isManager, this is false for a player who is not in the roster.
            FleetMemberInfo member = GetMyMemberData;
            if (member == null)
            {
                return false;
            }
            else
            {
                return member.hasPower;
            }
        }
    }
    public bool isFullManager
    {
        get
        {
            // Counts the locally tracked managerNum against the base class limit maxManageNum.
            return managerNum >= maxManageNum;
        }
    }

    public bool isEnoughMaintain
    {
        get
        {
            return fleet_funds >= maintainCost;
        }
    }
    public bool isEnoughUpgrade
    {
        get
        {
            return fleet_funds >= upgradeCost;
        }
    }
}
