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
        UIManager.Singleton().GetCurrentUIWithName("UIPlayerDetailInfo").SendMessage("OnClickCare");
        EngineLoop.RunFor(1);
        Assert.True(FriendsDataManager.Instance.IsFriends(tBob));

        // Bob finds Ann's friend request in his mail and accepts it.
        LogInAgain("socialbob");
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
        FriendsDataManager.Instance.ReqCarePlayer(tDan);
        EngineLoop.RunFor(1);
        FriendsDataManager.Instance.ReqGivePowerToPlayer(tDan);
        EngineLoop.RunFor(1);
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
        EmailDataManager.Singleton().SendTakeMailMsg(tGift.message_idx, 0);
        EngineLoop.RunFor(1);
        EmailDataManager.Singleton().SendTakeMailMsg(tGift.message_idx, 1);
        EngineLoop.RunFor(1);
        Assert.Equal(tBefore + 1, DataUserManager.Singleton().GetUserInfo().PhysicalCount);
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
        FriendsNetManager.Instance.ReqGivePowerToPlayer(tEve);
        EngineLoop.RunFor(1);
        Assert.Contains(Localization.Get(zenvodor.app.unit.PresentResult.AlreadyPresent.ToString()), GameScene.Print());
    }

    [Fact]
    public void AChatLineWithAFaceIsDeliveredToAnotherPlayer()
    {
        NewCharacter("socialgus");
        using (TestClient tHal = new TestClient("socialhal"))
        {
            ChatDataManager.Singleton().SendMsg("hello {3}", ChatType.kWorldChat);
            EngineLoop.RunFor(1);
            ChatInfo tLine = tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);
            Assert.Equal("socialgus", tLine.sender_name);
            Assert.Equal("hello {3}", tLine.chat_txt);
            Assert.Contains(ChatDataManager.Singleton().mWorldChatInfoList, i => i.chat_txt == "hello {3}");

            tHal.Chat("hi gus");
            tHal.Receive<ChatInfo>((ushort)GameEvent.WebEvent.kMSGIDX_CHAT);    // its own line: the others' came before it
            EngineLoop.RunFor(1);
            Assert.Contains(ChatDataManager.Singleton().mWorldChatInfoList, i => i.chat_txt == "hi gus" && i.sender_name == "socialhal");
        }
    }

    // A second player beside the game's scene: the game's own packet classes over a TcpClient, logged in and in the game.
    class TestClient : IDisposable
    {
        readonly TcpClient m_Tcp = new TcpClient();
        readonly NetworkStream m_Stream;
        readonly yw.YwEncrypt m_Encrypt = new yw.YwEncrypt();

        public TestClient(string vAccount)
        {
            m_Tcp.Connect("127.0.0.1", GameScene.Server.Port);
            m_Tcp.ReceiveTimeout = 5000;
            m_Stream = m_Tcp.GetStream();
            Send(new zenvodor.protocol.c2fep.ReqEncryptInfo());
            uint tKey;
            Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_ENCRYPT_INFO).Get_(out tKey);
            m_Encrypt.SetKey(tKey);
            LogIn(vAccount);
            LogIn("pw");
            Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_LOGIN);
            zenvodor.protocol.c2ls.ReqCreateCharacter tCreate = new zenvodor.protocol.c2ls.ReqCreateCharacter();
            tCreate.name = vAccount;
            Send(tCreate);
            ByteArray tList = Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST);
            byte tCount;
            uint tCharId;
            tList.Get_(out tCount);
            tList.Get_(out tCharId);
            zenvodor.protocol.c2ws.ReqEnterGame tEnter = new zenvodor.protocol.c2ws.ReqEnterGame();
            tEnter.char_idx = tCharId;
            Send(tEnter);
            Send(new zenvodor.protocol.c2ws.EnterScene());
            Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE);
        }

        void LogIn(string vData)
        {
            zenvodor.protocol.c2fep.ReqLogin tLogin = new zenvodor.protocol.c2fep.ReqLogin();
            byte[] tData = Encoding.UTF8.GetBytes(vData);
            tData.CopyTo(tLogin.data, 0);
            tLogin.data_len = (ushort)(tData.Length + 1);
            Send(tLogin);
            if (vData != "pw")
                Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_LOGIN);
        }

        public void Chat(string vText)
        {
            zenvodor.protocol.c2ss.ReqChat tChat = new zenvodor.protocol.c2ss.ReqChat();
            tChat.chat_type = ChatType.kWorldChat;
            tChat.chat_txt = Encoding.UTF8.GetBytes(vText + "\0");
            tChat.chat_size = (ushort)tChat.chat_txt.Length;
            Send(tChat);
        }

        void Send(PacketBase vPacket)
        {
            byte[] tData = vPacket.ToBin();
            tData[2] = (byte)tData.Length;
            tData[3] = (byte)(tData.Length >> 8);
            m_Encrypt.Encode(tData);
            m_Stream.Write(tData, 0, tData.Length);
        }

        // The next packet with this id (the others are skipped), positioned after its prefix.
        ByteArray Receive(ushort vHeader)
        {
            while (true)
            {
                byte[] tHead = Read(PacketBase.HEAD_SIZE);
                int tLength = BitConverter.ToUInt16(tHead, 2);
                byte[] tPacket = new byte[tLength];
                tHead.CopyTo(tPacket, 0);
                Read(tLength - tHead.Length).CopyTo(tPacket, tHead.Length);
                m_Encrypt.Decode(tPacket);
                if (BitConverter.ToUInt16(tPacket, 0) != vHeader)
                    continue;
                ByteArray tBin = new ByteArray(tPacket);
                tBin.Move(PacketBase.HEAD_SIZE);
                return tBin;
            }
        }

        public T Receive<T>(ushort vHeader) where T : PackBaseSTC, new()
        {
            ByteArray tBin = Receive(vHeader);
            tBin.mRP = 0;
            T tPacket = new T();
            tPacket.FromBin(tBin);
            return tPacket;
        }

        byte[] Read(int vCount)
        {
            byte[] tData = new byte[vCount];
            for (int tAt = 0; tAt < vCount; )
            {
                int tRead = m_Stream.Read(tData, tAt, vCount - tAt);
                if (tRead <= 0)
                    throw new Exception("connection closed");
                tAt += tRead;
            }
            return tData;
        }

        public void Dispose()
        {
            m_Tcp.Close();
        }
    }
}
