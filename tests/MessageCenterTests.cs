using UnityEngine;
using Xunit;
using zenvodor.app.unit;
using static zenvodor.protocol.ss2c;

public class MessageCenterTests
{
    // A new character into the main interface (the login screen's green-hand box unchecked).
    public static uint EnterMain(string vAccount)
    {
        Play.ToMainInterface(vAccount);
        // Returns the new character's ID, which other clients use to address it.
        return DataUserManager.Singleton().GetUserInfo().ID;
    }

    /// <summary>
    /// Fails with the path as message when nothing is clicked, then runs one second for the answer.
    /// </summary>
    static void Click(string vPath)
    {
        Assert.True(GameScene.Click(vPath), vPath);
        EngineLoop.RunFor(1);
    }

    // From the main interface's mail button: the server's notice is taken once; a friend's request and his energy gift
    // (a mail with an attachment) are on their tabs; the attachment is taken once and the request accepted.
    [Fact]
    public void TheMessageCentreTakesANoticeOnceShowsAFriendsRequestAndTakesAMailsAttachmentOnce()
    {
        uint tAnn = EnterMain("mcann");
        using (TestClient tBob = new TestClient("mcbob"))
        {
            zenvodor.protocol.c2ss.ReqFriendOP tAdd = new zenvodor.protocol.c2ss.ReqFriendOP();
            tAdd.is_finish = 1;
            tAdd.op_type = (byte)FriendOperatorType.AddFriend;
            tAdd.char_id = new uint[] { tAnn };
            // The friend request and the energy gift both come from Bob's own connection, before
            // Ann opens her mail.
            tBob.Send(tAdd);
            zenvodor.protocol.c2ss.ReqPresentEnergy tGift = new zenvodor.protocol.c2ss.ReqPresentEnergy();
            tGift.char_id = tAnn;
            tBob.Send(tGift);
            EngineLoop.RunFor(1);

            Click("UIMainInterface_OpenMailButton");
            Assert.True(Play.Shows("UIMessageCenter"));
            Assert.Contains("Intro: 新手礼：2000金币", GameScene.Print());
            // Unread count and coins are read before the take, so the +2000 and -1 below are
            // measured against them.
            int tUnread = NoticeDataManager.Singleton().GetUnreadNoticeCount();
            ulong tCoin = DataUserManager.Singleton().GetUserInfo().CoinCount;
            Click("UIMessageCenter_RecvButton#1");
            Assert.Contains("Title: 欢迎来到赛场", GameScene.Print());
            Click("UiMessageNoticeDetail/RecvButton");
            Assert.Equal(tCoin + 2000, DataUserManager.Singleton().GetUserInfo().CoinCount);
            Assert.Equal(tUnread - 1, NoticeDataManager.Singleton().GetUnreadNoticeCount());
            // a second take is refused: nothing more is added
            Click("UIMessageCenter_RecvButton#1");
            Click("UiMessageNoticeDetail/RecvButton");
            Assert.Equal(tCoin + 2000, DataUserManager.Singleton().GetUserInfo().CoinCount);

            // the gift mail on the mail tab: read, then its attachment taken (and the mail deleted)
            Click("UIMessageCenter_EmailButton");
            Assert.Contains("Intro: 好友送你体力", GameScene.Print());
            // Energy is a float; the gift must add exactly 1.
            float tEnergy = DataUserManager.Singleton().GetUserInfo().PhysicalCount;
            Click("UIMessageCenter_RecvButton#1");
            Assert.Contains("Content:   [FFFF00]mcbob[-]送给你体力", GameScene.Print());
            Assert.Contains("Label: +1 ", GameScene.Print());     // the amount of the read-mail reply
            Click("UiMessageDetail/RecvButton");
            Assert.Equal(tEnergy + 1, DataUserManager.Singleton().GetUserInfo().PhysicalCount);
            Assert.DoesNotContain("好友送你体力", GameScene.Print());
            Assert.Null(GameScene.Find("UIMessageCenter_RecvButton"));

            // the friend's request on the friend tab, accepted
            uint tBobId = 0;
            // Bob's ID is the sender of the mails still listed; with several the last enumerated
            // wins, and with none it stays 0.
            foreach (RepMailListElem tMail in EmailDataManager.Singleton().m_DicAllMail.Values)
                tBobId = tMail.sender;
            Click("UIMessageCenter_FriendButton");
            Assert.Contains("FriendName: mcbob", GameScene.Print());
            Click("UIMessageCenter_RecvButton#1");
            Assert.Contains("Content:   [FFFF00]mcbob[-]想加你为好友。", GameScene.Print());
            Click("UiMessageDetail/RecvButton");
            Assert.True(FriendsDataManager.Instance.IsFriends(tBobId));
            Assert.Null(GameScene.Find("UIMessageCenter_RecvButton"));

            Click("UIMessageCenter_ReturnButton");
            Assert.False(Play.Shows("UIMessageCenter"));
        }
    }
}
