using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The fleet and the friends through their screens: a fleet's leader promotes a member and opens the rank reward screen; a player
// searches another by id and asks for his friendship from his profile.
public class FleetFriendTests
{
    // The login screen with its tutorial box cleared (the box keeps its last state).
    static void ToLogin()
    {
        Play.ToLogin();
        // A click flips the box, so the box is clicked only when it is ticked.
        if (GameScene.Find("m_GreenHandCheckBox").GetComponent<UIToggle>().value)
            GameScene.Click("m_GreenHandCheckBox");
    }

    static void LogInAgain(string vAccount)
    {
        ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
    }

    static void NewPlayer(string vAccount)
    {
        ToLogin();
        Play.LogIn(vAccount, "pw");
        GameScene.Type("m_NameInput", vAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
    }

    static void Click(string vName, float vSeconds = 1)
    {
        Assert.True(GameScene.Click(vName), vName);
        EngineLoop.RunFor(vSeconds);
    }

    [Fact]
    public void TheLeaderMakesAMemberViceLeaderWhoseRightsChangeAndSeesTheRankRewards()
    {
        NewPlayer("fleet_ann");
        Click("UIMainInterface_ShowFleetButton", 2);
        Click("m_btnCreate");
        Click("UIFleetCreateWorld/CreateButton");
        Assert.Contains("车队名称不能为空", GameScene.Print());    // an empty name is refused
        // This dismisses the empty-name tip before a name is typed.
        Click("Button_0");
        GameScene.Type("m_txtName", "Sigma");
        Click("UIFleetCreateWorld/CreateButton", 2);
        uint tFleetId = DataUserManager.Singleton().GetUserInfo().group;
        FleetHandlers.Fleet tFleet = FleetHandlers.Of(GameScene.Server.World).ById[tFleetId];

        NewPlayer("fleet_bob");
        uint tBob = DataUserManager.Singleton().GetUserInfo().ID;
        Click("UIMainInterface_ShowFleetButton", 2);
        FleetDataManager.Instance.ReqGlobalFleetList(false);    // the list the screen asked for within its wait
        EngineLoop.RunFor(1);
        FleetDataManager.Instance.ReqJoinFleet(tFleetId, true, false);
        EngineLoop.RunFor(1);
        // before the promotion a member may not set the placard
        FleetNetManager.Instance.ReqSetGroupPlacard("bob's");
        EngineLoop.RunFor(1);
        // The server refused the placard: a plain member lacks the right.
        Assert.Equal(string.Empty, tFleet.Placard);

        LogInAgain("fleet_ann");
        Click("UIMainInterface_ShowFleetButton", 2);
        Click("TagTemplate(Clone)#2", 2);
        Assert.Contains("m_txt_name: fleet_bob", GameScene.Print());
        // One click on Manage is enough to make the member vice leader, as the server and client
        // checks below show.
        Click("member1/m_btn_Manage", 2);
        Assert.True(tFleet.Find(tBob).ViceLeader);
        // The leader's client agrees with the server on the new rights.
        Assert.True(FleetMyData.Instance().GetMemberData(tBob).hasPower);
        Click("TagTemplate(Clone)#1");
        Click("DrawAwardButton");
        // the famous fleets' rank rewards (Rank.xml MainType 27), the last for every rank below the fourth's
        string tScreen = GameScene.Print();
        Assert.Contains("[UIFleetAward]", tScreen);
        Assert.Contains("m_txtRank: 10以下", tScreen);
        Click("UIFleetAward/ComebackButton");
        Click("UIFleet2/Title/ReturnButton");
        Assert.False(Play.Shows("UIFleet2"));

        // Bob logs in again under his new rights, and the same placard request that failed before
        // now lands.
        LogInAgain("fleet_bob");
        FleetNetManager.Instance.ReqSetGroupPlacard("bob's");
        EngineLoop.RunFor(1);
        Assert.Equal("bob's", tFleet.Placard);
    }

    static List<PlayerDetailInfo> Searched()
    {
        UIBase tRank = UIManager.Singleton().GetCurrentUIWithName("UIRankInFriendsInterface");
        // The private field is read by reflection. If the field is renamed, GetField returns null
        // and this line throws.
        return (List<PlayerDetailInfo>)tRank.GetType().GetField("m_SearchedPlayers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tRank);
    }

    [Fact]
    public void ASearchIsAnsweredOnceAndAFriendIsAskedForFromHisProfile()
    {
        NewPlayer("prof_bob");
        uint tBob = DataUserManager.Singleton().GetUserInfo().ID;
        NewPlayer("prof_ann");
        Click("UIMainInterface_RankButton");
        Click("tog_4");
        // an id nobody has: an empty answer (id 0, no name)
        GameScene.Type("inputValue", "99999");
        Click("searchButton");
        Assert.Single(Searched());
        // The answers pile up in the list: one after the first search, two after the second.
        Assert.Equal(0u, Searched()[0].char_id);
        GameScene.Type("inputValue", tBob.ToString());
        Click("searchButton");
        Assert.Equal(2, Searched().Count);    // one answer: the search went out once
        Assert.Contains("playerNameLabel: prof_bob", GameScene.Print());
        Click("grid_Search/0", 2);
        Assert.Contains("m_playerName: prof_bob", GameScene.Print());
        Click("AddFriendButton");
        // The friendship holds at once, without Bob accepting.
        Assert.True(FriendsDataManager.Instance.IsFriends(tBob));
        // back from his profile and the ranking, whose next showing ranks him among the friends
        Click("UIPlayerDetailInfo/ReturnButton", 2);
        Click("UIRankInFriendsInterface/ReturnButton");
        Assert.False(Play.Shows("UIRankInFriendsInterface"));
        Click("UIMainInterface_RankButton");
        Assert.Contains("playerNameLabel: prof_bob | scoreLabel:", GameScene.Print());
    }
}
