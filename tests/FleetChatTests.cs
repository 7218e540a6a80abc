using UnityEngine;
using zenvodor.app.chat;
using Xunit;

public class FleetChatTests
{
    // A member's fleet line comes back to the fleet's members and is kept for the fleet chat list (which the main
    // interface asks for once per run: ChatDataManager.ReqGuildChatList).
    [Fact]
    public void AFleetLineIsRelayedAndKeptForTheFleetChatList()
    {
        Play.NewPlayer("fchat1a");
        Assert.True(FleetDataManager.Instance.ReqCreateWorldFleet("Delta", 0));
        EngineLoop.RunFor(1);
        // The id is read while the leader is the current player; after the next login, GetUserInfo
        // is the member's.
        uint tFleetId = DataUserManager.Singleton().GetUserInfo().group;
        Play.NewPlayer("fchat1b");
        FleetDataManager.Instance.ReqGlobalFleetList(false);
        EngineLoop.RunFor(1);
        // The join is asked for only after the world list has arrived.
        FleetDataManager.Instance.ReqJoinFleet(tFleetId, true, false);
        EngineLoop.RunFor(1);
        ChatDataManager.Singleton().SendMsg("meet at nine", ChatType.kGangChat);
        EngineLoop.RunFor(1);

        Assert.Contains(ChatDataManager.Singleton().mGuildChatInfoList, i => i.chat_txt == "meet at nine" && i.sender_name == "fchat1b");
        // The server keeps the line on the fleet, which is the list the fleet chat list is served
        // from.
        Assert.Contains(FleetHandlers.Of(GameScene.Server.World).ById[tFleetId].ChatLines, l => l.Text == "meet at nine" && l.SenderName == "fchat1b");
    }

    // Without a fleet a fleet line is neither relayed nor kept.
    [Fact]
    public void APlayerWithoutAFleetHasAnEmptyList()
    {
        Play.NewPlayer("fchat2a");
        ChatDataManager.Singleton().SendMsg("anyone?", ChatType.kGangChat);
        EngineLoop.RunFor(1);

        Assert.DoesNotContain(ChatDataManager.Singleton().mGuildChatInfoList, i => i.chat_txt == "anyone?");
    }
}
