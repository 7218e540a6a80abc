/*
 * Plays several accounts against one server: finding friends by an id search, friend requests and
 * energy gifts that arrive as mail, chat reaching a second client, and notice rewards. Accounts
 * are created one after another, so the account made last is the one logged in, and LogInAgain
 * switches the client to another. Mail is only inspected after a fresh mail list request. Requests
 * are followed by EngineLoop.RunFor, so their replies are handled before the checks.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Net;
using UnityEngine;
using Xunit;
using zenvodor.app.chat;
using zenvodor.protocol;
using static zenvodor.protocol.ss2c;

public class SocialTests
{
    static uint NewCharacter(string vAccount)
    {
        Play.NewPlayer(vAccount);
        // The id the server gave the new character, read from the client's user info; later
        // searches, follows and gifts are addressed by it.
        return DataUserManager.Singleton().GetUserInfo().ID;
    }

    static void ShowUI(string vName, object vSender = null)
    {
        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = vName;
        tInfo.pSender = vSender;
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
        EngineLoop.RunFor(1);
    }

    // The friends' ranking screen (the main screen's rank button): its search tab finds a player by id.
    static void Search(uint vCharId)
    {
        ShowUI("UIRankInFriendsInterface");
        GameScene.Click("tog_4");
        GameScene.Type("inputValue", vCharId.ToString());
        GameScene.Click("searchButton");
        EngineLoop.RunFor(1);
    }

    static void LogInAgain(string vAccount)
    {
        Play.ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
    }

    [Fact]
    public void TwoPlayersFindEachOtherBecomeFriendsAndSeeEachOtherInTheRanking()
    {
        uint tBob = NewCharacter("socialbob");
        uint tAnn = NewCharacter("socialann");

        Search(tBob);
        Assert.Contains("playerNameLabel: socialbob", GameScene.Print());
        GameScene.Click("grid_Search/0");
        EngineLoop.RunFor(1);
        Assert.Contains("m_playerName: socialbob", GameScene.Print());
        // Sent as a Unity message to the player detail screen in place of a click; afterwards Ann
        // counts Bob as a friend.
        UIManager.Singleton().GetCurrentUIWithName("UIPlayerDetailInfo").SendMessage("OnClickCare");
        EngineLoop.RunFor(1);
        Assert.True(FriendsDataManager.Instance.IsFriends(tBob));

        // Bob finds Ann's friend request in his mail and accepts it.
        LogInAgain("socialbob");
        // Requested so that m_DicAllMail holds the server's current mail for Bob.
        EmailDataManager.Singleton().SendMailListMsg();
        EngineLoop.RunFor(1);
        RepMailListElem tAsk = null;
        foreach (RepMailListElem tMail in EmailDataManager.Singleton().m_DicAllMail.Values)
            if (tMail.sender == tAnn)
                tAsk = tMail;
        Assert.NotNull(tAsk);
        Assert.Equal((byte)zenvodor.app.mail.EMailContentType.FRIEND_ASK_ACCEPT, tAsk.message_type);
        EmailDataManager.Singleton().SendReadMailMsg(tAsk.message_idx);
        EngineLoop.RunFor(1);
        // what the mail's accept button does (UiMessageDetail.OnRecvClick; its prefab's reward frames are not there)
        EmailDataManager.Singleton().SendDeleteMailMsg(new ulong[] { tAsk.message_idx });
        FriendsNetManager.Instance.ReqCarePlayer(tAsk.sender);
        EngineLoop.RunFor(1);
        // The deleted mail is gone from the client's dictionary, and Bob's follow back has made
        // Ann his friend.
        Assert.False(EmailDataManager.Singleton().m_DicAllMail.ContainsKey(tAsk.message_idx));
        Assert.True(FriendsDataManager.Instance.IsFriends(tAnn));

        ShowUI("UIRankInFriendsInterface");
        string tScreen = GameScene.Print();
        Assert.Contains("playerNameLabel: socialann", tScreen);
        Assert.Contains("playerNameLabel: socialbob", tScreen);
    }

    [Fact]
    public void AFriendsEnergyGiftComesAsAMailWhoseAttachmentIsTakenOnce()
    {
        uint tDan = NewCharacter("socialdan");
        uint tCat = NewCharacter("socialcat");
        // Cat, logged in last, follows Dan and then gives him energy.
        FriendsDataManager.Instance.ReqCarePlayer(tDan);
        EngineLoop.RunFor(1);
        FriendsDataManager.Instance.ReqGivePowerToPlayer(tDan);
        EngineLoop.RunFor(1);
        // The friend entry records that a gift was given.
        Assert.True(FriendsDataManager.Instance.GetFriendInfo(tDan).be_present);

        LogInAgain("socialdan");
        EmailDataManager.Singleton().SendMailListMsg();
        EngineLoop.RunFor(1);
        RepMailListElem tGift = null;
        foreach (RepMailListElem tMail in EmailDataManager.Singleton().m_DicAllMail.Values)
            if (tMail.sender == tCat && tMail.count_char_mod > 0)
                tGift = tMail;
        Assert.NotNull(tGift);
        float tBefore = DataUserManager.Singleton().GetUserInfo().PhysicalCount;
        // Taken twice with different second arguments; the check below expects exactly one point
        // of energy, so the second take must add nothing.
        EmailDataManager.Singleton().SendTakeMailMsg(tGift.message_idx, 0);
        EngineLoop.RunFor(1);
        EmailDataManager.Singleton().SendTakeMailMsg(tGift.message_idx, 1);
        EngineLoop.RunFor(1);
        Assert.Equal(tBefore + 1, DataUserManager.Singleton().GetUserInfo().PhysicalCount);
        // Taking the attachment also removes the mail from the client's list.
        Assert.False(EmailDataManager.Singleton().m_DicAllMail.ContainsKey(tGift.message_idx));
    }

    [Fact]
    public void AGiftToTheSameFriendTwiceADayIsRefused()
    {
        uint tEve = NewCharacter("socialeve");
        NewCharacter("socialfay");
        FriendsDataManager.Instance.ReqCarePlayer(tEve);
        EngineLoop.RunFor(1);
        FriendsNetManager.Instance.ReqGivePowerToPlayer(tEve);
        EngineLoop.RunFor(1);
        // A second gift to the same friend in a row must show the localized AlreadyPresent text.
        FriendsNetManager.Instance.ReqGivePowerToPlayer(tEve);
        EngineLoop.RunFor(1);
        Assert.Contains(Localization.Get(zenvodor.app.unit.PresentResult.AlreadyPresent.ToString()), GameScene.Print());
    }

    [Fact]
    public void AChatLineWithAFaceIsDeliveredToAnotherPlayer()
    {
        NewCharacter("socialgus");
        // A second client connected as socialhal; the using block disposes it at the end.
        using (TestClient tHal = new TestClient("socialhal"))
        {
            ChatDataManager.Singleton().SendMsg("hello {3}", ChatType.kWorldChat);
            EngineLoop.RunFor(1);
            // Hal reads the world chat line straight from its own connection, with the face marker
            // kept in the text.
            ChatInfo tLine = tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);
            Assert.Equal("socialgus", tLine.sender_name);
            Assert.Equal("hello {3}", tLine.chat_txt);
            // The sender's own world list holds the line as well.
            Assert.Contains(ChatDataManager.Singleton().mWorldChatInfoList, i => i.chat_txt == "hello {3}");

            tHal.Chat("hi gus");
            tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);    // its own line: the others' came before it
            EngineLoop.RunFor(1);
            Assert.Contains(ChatDataManager.Singleton().mWorldChatInfoList, i => i.chat_txt == "hi gus" && i.sender_name == "socialhal");
        }
    }

    // Into the main interface (the login screen's green-hand box unchecked), which asks for the notices.
    static void EnterMain(string vAccount, bool vNew)
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        // Only a new account goes through character creation; a returning one goes straight on to
        // the main interface.
        if (vNew)
        {
            GameScene.Type("m_NameInput", vAccount);
            GameScene.Click("UICreateCharacter_Create");
        }
        EngineLoop.RunFor(3);
    }

    [Fact]
    public void ANoticesRewardIsTakenOnceTheSecondClaimIsRefused()
    {
        EnterMain("socialivy", true);
        Assert.True(NoticeDataManager.Singleton().GetUnreadNoticeCount() > 0);
        // Stays 0 if no notice has that title.
        uint tNotice = 0;
        foreach (uint tIdx in NoticeDataManager.Singleton().m_DicAllNotice.Keys)
            if (NoticeDataManager.Singleton().m_DicAllNotice[tIdx].title == "Welcome to the race")
                tNotice = tIdx;
        int tUnread = NoticeDataManager.Singleton().GetUnreadNoticeCount();
        ulong tBefore = DataUserManager.Singleton().GetUserInfo().CoinCount;
        NoticeDataManager.Singleton().SendGetNoticeAward(tNotice);
        EngineLoop.RunFor(1);
        // The notice's reward is 2000 coins, and claiming it marks the notice as read.
        Assert.Equal(tBefore + 2000, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(tUnread - 1, NoticeDataManager.Singleton().GetUnreadNoticeCount());

        // back in the game later: the notice stays taken, and a second claim adds nothing
        EnterMain("socialivy", false);
        // The unread count stays one lower after entering again, so the taken state comes from the
        // server.
        Assert.Equal(tUnread - 1, NoticeDataManager.Singleton().GetUnreadNoticeCount());
        NoticeDataManager.Singleton().SendGetNoticeAward(tNotice);
        EngineLoop.RunFor(1);
        // The total is unchanged from the first claim, because the second claim was refused.
        Assert.Equal(tBefore + 2000, DataUserManager.Singleton().GetUserInfo().CoinCount);
    }
}
