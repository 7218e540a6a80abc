/*
 * Drives a scripted second client against the local test server through the game's own packet
 * classes over a raw TCP socket. The constructor runs the whole handshake in order: it fetches the
 * encryption key, logs in twice, creates a character, enters the game, then enters the scene. All
 * traffic shares one YwEncrypt instance, so every later Send and Receive depends on the key set
 * here. The public methods then send single race, chat or result requests, and Receive reads and
 * skips packets until the wanted id arrives.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Net;
using UnityEngine;
using zenvodor.app.chat;
using zenvodor.app.scene;
using zenvodor.protocol;

// A second player beside the game's scene: the game's own packet classes over a TcpClient, logged in and in the game.
public class TestClient : IDisposable
{
    readonly TcpClient m_Tcp = new TcpClient();
    readonly NetworkStream m_Stream;
    readonly yw.YwEncrypt m_Encrypt = new yw.YwEncrypt();

    public TestClient(string vAccount)
    {
        m_Tcp.Connect("127.0.0.1", GameScene.Server.Port);
        // A 20000 ms timeout makes a stalled Read throw instead of hanging the test.
        m_Tcp.ReceiveTimeout = 20000;
        m_Stream = m_Tcp.GetStream();
        // This request goes out before SetKey, under the encryptor's default state.
        Send(new zenvodor.protocol.c2fep.ReqEncryptInfo());
        uint tKey;
        Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_ENCRYPT_INFO).Get_(out tKey);
        m_Encrypt.SetKey(tKey);
        LogIn(vAccount);
        LogIn("pw");
        // The account login's reply was already taken inside LogIn; this waits for the reply that
        // follows the "pw" send.
        Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_LOGIN);
        zenvodor.protocol.c2ls.ReqCreateCharacter tCreate = new zenvodor.protocol.c2ls.ReqCreateCharacter();
        tCreate.name = vAccount;
        Send(tCreate);
        ByteArray tList = Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST);
        byte tCount;
        uint tCharId;
        // The list starts with a count byte; only the first character's id is read and used.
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
        // The length counts one byte past the text, so "abc" gives 4.
        tLogin.data_len = (ushort)(tData.Length + 1);
        Send(tLogin);
        // Only the account send waits for its own reply, here.
        if (vData != "pw")
            Receive((ushort)GameEvent.WebEvent.kMSGIDX_REP_LOGIN);
    }

    public void Join()
    {
        zenvodor.protocol.c2ss.ReqPvpAdd tAdd = new zenvodor.protocol.c2ss.ReqPvpAdd();
        tAdd.model_type = PvpModel.DOUBLE;
        tAdd.car_idx = ServerWorld.StartCarTemplate;
        Send(tAdd);
    }

    // The car's state, to the car at position 0 (the Player's).
    public void Sync(uint vCharId, Vector3 vPosition, float vTimer)
    {
        zenvodor.protocol.c2ss.ReqSyncCarInfo tSync = new zenvodor.protocol.c2ss.ReqSyncCarInfo();
        tSync.pvp_info.char_idx = vCharId;
        tSync.pvp_info.position = vPosition;
        tSync.pvp_info.speed = new Vector3(0, 0, 20);
        tSync.pvp_info.package_timer = vTimer;
        tSync.pvp_info.param = 100;
        tSync.pvp_info.AddOperate(CarOPType.OP_MOVE);
        // Position 0 is the Player's car, so the sync is addressed to it.
        tSync.AddPlayer(0);
        Send(tSync);
    }

    public void Finish(uint vCharId)
    {
        zenvodor.protocol.c2ss.ReqCalcPvpResult tCalc = new zenvodor.protocol.c2ss.ReqCalcPvpResult();
        tCalc.char_idx = vCharId;
        Send(tCalc);
    }

    public void Chat(string vText)
    {
        zenvodor.protocol.c2ss.ReqChat tChat = new zenvodor.protocol.c2ss.ReqChat();
        tChat.chat_type = ChatType.kWorldChat;
        // The appended "\0" is counted in chat_size, so "hi" gives 3.
        tChat.chat_txt = Encoding.UTF8.GetBytes(vText + "\0");
        tChat.chat_size = (ushort)tChat.chat_txt.Length;
        Send(tChat);
    }

    public void Send(PacketBase vPacket)
    {
        byte[] tData = vPacket.ToBin();
        // Bytes 2 and 3 take the total length, low byte first, and are set before Encode. Receive
        // reads the same field.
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
            // The length is read from the raw header before Decode runs. Decode then works on the
            // whole packet, header included.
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
        // Rewinding to 0 lets FromBin parse the header as well as the body.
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
            // A read of 0 means the peer closed the socket. Without this check the loop would spin
            // forever.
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
