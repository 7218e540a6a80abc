using System.Text;
using UnityEngine;
using Xunit;
using zenvodor.app.chat;
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;

public class ChatTests
{
    static void Click(string vPath)
    {
        Assert.True(GameScene.Click(vPath), vPath);
        EngineLoop.RunFor(1);
    }

    static void Say(string vText)
    {
        GameScene.Type("ChatInput", vText);
        Click("SendButton");
    }

    // The chat screen from the main interface: an empty line sends nothing, a second line within the world cool-down
    // (DataSet.xml Chat/WorldInterval) is held with a hint, a line after it goes out; the other player's line shows in the
    // chat screen and on the main interface's chat line, but not on the horn tab.
    [Fact]
    public void AnEmptyLineSendsNothingTheCoolDownHoldsALineAndTheOtherPlayersLineIsShown()
    {
        MessageCenterTests.EnterMain("chatann");
        using (TestClient tHal = new TestClient("chathal"))
        {
            Click("UIMainInterface_ChatButton");
            Assert.True(Play.Shows("UIChat"));
            int tCount = ChatDataManager.Singleton().mWorldChatInfoList.Count;
            Click("SendButton");
            Assert.Equal(0f, ChatDataManager.Singleton().getCDByType(ChatType.kWorldChat));
            Assert.Equal(tCount, ChatDataManager.Singleton().mWorldChatInfoList.Count);

            Say("hello hal");
            ChatInfo tLine = tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);
            Assert.Equal("chatann", tLine.sender_name);
            Assert.Equal("hello hal", tLine.chat_txt);

            Say("too soon");
            Assert.Contains("发言太快了", GameScene.Print());
            Assert.Equal("too soon", GameScene.Find("ChatInput").GetComponent<UIInput>().value);
            EngineLoop.RunFor(DataConfigGame.WorldInterval);
            Say("later");
            Assert.Equal("later", tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT).chat_txt);

            tHal.Chat("hi ann");
            tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);
            EngineLoop.RunFor(1);
            string tScreen = GameScene.Print();
            Assert.Contains("Name: [ffffff]【chathal】 | Text: [ffffff] hi ann", tScreen);
            Assert.Contains("m_InfoLabel: [ffffff] hi ann", tScreen);
            Click("HornTab");
            Assert.DoesNotContain("Text: [ffffff] hi ann", GameScene.Print());
        }
    }

    // A fleet line goes to the fleet's other member only, and the member's line shows on the fleet tab.
    [Fact]
    public void AFleetLineReachesTheFleetsOtherMemberOnTheFleetTab()
    {
        MessageCenterTests.EnterMain("chatcid");
        Assert.True(FleetDataManager.Instance.ReqCreateWorldFleet("Echo", 0));
        EngineLoop.RunFor(1);
        using (TestClient tDee = new TestClient("chatdee"))
        {
            zenvodor.protocol.c2ss.ReqCarTeamOperation tJoin = new zenvodor.protocol.c2ss.ReqCarTeamOperation();
            tJoin.event_type = CarTeamEventType.JOIN_CAR_TEAM;
            tJoin.join_member_type = JoinMemberType.JOIN_MEMBER_SELF;
            tJoin.car_team_idx = DataUserManager.Singleton().GetUserInfo().group;
            tDee.Send(tJoin);
            Click("UIMainInterface_ChatButton");
            Click("FleetTab");

            zenvodor.protocol.c2ss.ReqChat tChat = new zenvodor.protocol.c2ss.ReqChat();
            tChat.chat_type = ChatType.kGangChat;
            tChat.chat_txt = Encoding.UTF8.GetBytes("dee here\0");
            tChat.chat_size = (ushort)tChat.chat_txt.Length;
            tDee.Send(tChat);
            tDee.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);    // its own line: a member's
            EngineLoop.RunFor(1);
            Assert.Contains("Name: [ffffff]【chatdee】 | Text: [ffffff] dee here", GameScene.Print());

            Say("meet at nine");
            ChatInfo tLine = tDee.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);
            Assert.Equal(ChatType.kGangChat, tLine.chat_type);
            Assert.Equal("meet at nine", tLine.chat_txt);
            Assert.Contains("Text: [73c7ff] meet at nine", GameScene.Print());
        }
    }
}
