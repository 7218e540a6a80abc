/*
 * Fleet tests send the client's FleetDataManager requests, then check both the client's copies
 * (FleetMyData, DataUserManager) and the test server's fleet records read through FleetHandlers.
 * Each request is followed by EngineLoop.RunFor(1) so its reply is handled before the asserts run.
 * CreateAndJoin builds the shared starting state: a leader creates a fleet, then a second player
 * replaces him as the logged-in client and joins it. Later checks in those tests therefore run as
 * the member.
 */
using UnityEngine;
using Xunit;

public class FleetTests
{
    // The first player creates a fleet, the second finds it in the world list and joins it.
    static uint CreateAndJoin(string vLeader, string vMember, string vFleet)
    {
        Play.NewPlayer(vLeader);
        Assert.True(FleetDataManager.Instance.ReqCreateWorldFleet(vFleet, 0));
        EngineLoop.RunFor(1);
        Assert.True(FleetDataManager.Instance.HasCarTeam);
        // The fleet id is read from the leader's group before the second NewPlayer replaces the
        // user data that holds it.
        uint tFleetId = DataUserManager.Singleton().GetUserInfo().group;

        Play.NewPlayer(vMember);
        // The member fetches the world list, and the test checks the new fleet is in it before
        // joining by its id.
        FleetDataManager.Instance.ReqGlobalFleetList(false);
        EngineLoop.RunFor(1);
        Assert.NotNull(FleetDataManager.Instance.GetCarTeamData(tFleetId));
        FleetDataManager.Instance.ReqJoinFleet(tFleetId, true, false);
        EngineLoop.RunFor(1);
        return tFleetId;
    }

    [Fact]
    public void APlayerCreatesAFleetAndASecondJoinsIt()
    {
        uint tFleetId = CreateAndJoin("fleet1a", "fleet1b", "Alpha");

        Assert.Equal(tFleetId, DataUserManager.Singleton().GetUserInfo().group);
        Assert.Equal("Alpha", FleetMyData.Instance().name);
        Assert.NotNull(FleetMyData.Instance().GetMemberData(DataUserManager.Singleton().GetUserInfo().ID));
        // Two members on the server: the leader and the member who joined.
        Assert.Equal(2, FleetHandlers.Of(GameScene.Server.World).ById[tFleetId].Members.Count);

        FleetDataManager.Instance.ReqFleetLvList(1, 100, false);
        EngineLoop.RunFor(1);
        // The new fleet must also appear in the level list fetched from the server.
        Assert.Contains(FleetDataManager.Instance.fleetLvList, f => f.name == "Alpha");
    }

    // The fleet point rank list: its leader's id of a fleet (the portrait of a fleet's row on the fleet race's result).
    [Fact]
    public void TheFleetPointRankListGivesAFleetsLeader()
    {
        uint tFleetId = CreateAndJoin("daily-fleet-a", "daily-fleet-b", "DailyLead");

        FleetDataManager.Instance.ReqFleetPointList(false);
        EngineLoop.RunFor(1);
        // Compared with the leader's id as the server records it, even though the client is logged
        // in as the member.
        Assert.Equal(GameScene.Server.World.FindCharacterByName("daily-fleet-a").CharId, FleetDataManager.Instance.GetCarMasterInfoForce(tFleetId));
    }

    [Fact]
    public void AMemberWithoutTheRightCannotSetThePlacard()
    {
        uint tFleetId = CreateAndJoin("fleet2a", "fleet2b", "Beta");

        // The placard request is sent through both managers as the member; the server's placard
        // must stay empty and the FLEET_ERROR_8 text must be shown.
        FleetDataManager.Instance.ReqSetGroupPlacard("hello");
        FleetNetManager.Instance.ReqSetGroupPlacard("hello");
        EngineLoop.RunFor(1);

        Assert.Equal(string.Empty, FleetHandlers.Of(GameScene.Server.World).ById[tFleetId].Placard);
        Assert.Contains(Localization.Get("FLEET_ERROR_8"), GameScene.Print());
    }

    [Fact]
    public void AMemberDonatesDiamondsToTheFleetFunds()
    {
        uint tFleetId = CreateAndJoin("fleet3a", "fleet3b", "Gamma");
        // Diamonds are read before the donation, so the check below is relative: donating 30
        // leaves the earlier count minus 30.
        ulong tDiamonds = DataUserManager.Singleton().GetUserInfo().DiamondCount;

        FleetDataManager.Instance.ReqMoneyDonate(30);
        EngineLoop.RunFor(1);

        Assert.Equal(30u, FleetMyData.Instance().fleet_funds);
        Assert.Equal(30u, FleetHandlers.Of(GameScene.Server.World).ById[tFleetId].Funds);
        Assert.Equal(tDiamonds - 30, DataUserManager.Singleton().GetUserInfo().DiamondCount);
    }

    // A fleet that verifies who joins: the leader lets an applicant in, and the apply list asked for again lacks him.
    [Fact]
    public void AnApplicantLetInLeavesTheApplyList()
    {
        Play.NewPlayer("fleet4a");
        Assert.True(FleetDataManager.Instance.ReqCreateWorldFleet("Epsilon", 0));
        EngineLoop.RunFor(1);
        uint tFleetId = DataUserManager.Singleton().GetUserInfo().group;
        // Joining now needs the leader's approval, so the member's join request is expected on the
        // apply list.
        FleetDataManager.Instance.ReqChangeJoinStyle(zenvodor.app.team.GroupJoinType.GROUP_JOIN_TYPE_VERIFY_INSTANT, false);
        EngineLoop.RunFor(1);
        Play.NewPlayer("fleet4b");
        // The applicant's id is read while he is the logged-in player, before switching back to
        // the leader.
        uint tApplicant = DataUserManager.Singleton().GetUserInfo().ID;
        FleetDataManager.Instance.ReqGlobalFleetList(false);
        EngineLoop.RunFor(1);
        FleetDataManager.Instance.ReqJoinFleet(tFleetId, true, false);
        EngineLoop.RunFor(1);

        Play.ToLogin();
        Play.LogIn("fleet4a", "pw");
        // The leader's fleet data is reloaded after logging back in, before the apply list is
        // requested.
        FleetDataManager.Instance.ReqMyFleetData(false);
        EngineLoop.RunFor(1);
        FleetDataManager.Instance.ReqFleetApplyList(0, 0, false);
        EngineLoop.RunFor(1);
        Assert.Contains(FleetDataManager.Instance.applyMemberList, m => m.char_idx == tApplicant);
        FleetDataManager.Instance.ReqCheckPassJoinFleet(tApplicant, false);
        EngineLoop.RunFor(1);
        Assert.NotNull(FleetMyData.Instance().GetMemberData(tApplicant));
        // The apply list is fetched again, so the check below reads the server's fresh reply, not
        // the list from before the approval.
        FleetDataManager.Instance.ReqFleetApplyList(0, 0, false);
        EngineLoop.RunFor(1);
        Assert.DoesNotContain(FleetDataManager.Instance.applyMemberList, m => m.char_idx == tApplicant);
    }
}
