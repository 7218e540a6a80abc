using System;
using System.Net.Sockets;
using System.Text;
using Net;
using UnityEngine;
using Xunit;
using zenvodor.app.scene;
using zenvodor.protocol;
using static zenvodor.protocol.ss2c;

public class PvpTests
{
    // The Player's character, in the game without the tutorial, at the online room screen as the car selection's OK
    // button opens it (the two-player mode, grade 1, the starting car): the room sends the join request.
    static void ToRoom(string vAccount)
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        GameScene.Type("m_NameInput", vAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        RaceInfo tRace = new RaceInfo();
        tRace.competitionType = CompetitionType.ON_LINE;
        tRace.m_RaceModel = PvpModel.DOUBLE;
        tRace.carQuality = (int)Quality.Gray;
        tRace.selectedCarIDs.Add(ServerWorld.StartCarTemplate);
        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = "UIOnlineRaceStartInterface";
        tInfo.pSender = tRace;
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void TwoPlayersAreMatchedAndEachSeesTheOthersCarMove()
    {
        ToRoom("pvp1");
        Assert.Contains("参赛人数[0fa1df] 1/2", GameScene.Print());
        using (TestClient tOther = new TestClient("pvp2"))
        {
            tOther.Join();
            EngineLoop.RunFor(1);
            NotifyPvpCarInfoList tCars = tOther.Receive<NotifyPvpCarInfoList>((ushort)EventWebEnum.kMSGIDX_NOTIFY_PVP_CAR_INFO);
            Assert.Equal(2, tCars.amount);
            Assert.Equal("pvp1", tCars.elems[0].playerInfo.name);
            Assert.Equal("pvp2", tCars.elems[1].playerInfo.name);
            Assert.Contains("参赛人数[0fa1df] 2/2", GameScene.Print());

            // after the room's count-down both enter the online level; the race starts when both have loaded it
            EngineLoop.RunFor(6);
            EnterScene tScene = tOther.Receive<EnterScene>((ushort)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
            Assert.Equal(InstanceRuleType.Pvp, tScene.instance_create_rules.sub_rule_type);
            EngineLoop.RunFor(3);
            GameSceneMainPVP tLevel = GameSceneManager.Singleton().mCurrentLevel as GameSceneMainPVP;
            Assert.NotNull(tLevel);
            tOther.Send(new zenvodor.protocol.c2ss.SceneResLoaded());
            EngineLoop.RunFor(3);
            NotifyInstanceInfoUpdate tStart = tOther.Receive<NotifyInstanceInfoUpdate>((ushort)EventWebEnum.kMSGIDX_REP_INSTANCE_UDPATE);
            Assert.Equal(InstanceEventType.InstanceEventType_RaceStart, tStart.type);

            // the other's car on the Player's screen follows the states it sends
            GameCarPathNode tCar = tLevel.m_GameCarList.Find(c => c.mUserID == tCars.elems[1].playerInfo.char_idx);
            Vector3 tFrom = tCar.transform.position;
            tOther.Sync(tCars.elems[1].playerInfo.char_idx, tFrom + new Vector3(0, 0, 30), 0);
            EngineLoop.RunFor(1);
            Assert.True(tCar.transform.position.z > tFrom.z + 1);

            // after the camera's flight and the start count-down the Player's car goes and sends its states to the other
            EngineLoop.RunFor(8);
            RepInstanceCarInfo tState = tOther.Receive<RepInstanceCarInfo>((ushort)EventWebEnum.kMSGIDX_REP_INSTANCE_CAR_INFO);
            Assert.Equal(tCars.elems[0].playerInfo.char_idx, tState.pvp_info.char_idx);
        }
    }

    // The rank comes from the finish reports: the first to finish wins and gets the copper of PVPReward.xml
    // (two players, a grade-1 car: 600).
    [Fact]
    public void TheRankFollowsTheOrderOfTheFinishes()
    {
        Play.Start();
        using (TestClient tA = new TestClient("pvp3"))
        using (TestClient tB = new TestClient("pvp4"))
        {
            tA.Join();
            tB.Join();
            NotifyPvpCarInfoList tCars = tA.Receive<NotifyPvpCarInfoList>((ushort)EventWebEnum.kMSGIDX_NOTIFY_PVP_CAR_INFO);
            // the two joins reach the server on two threads: their order in the list is not known
            uint tIdA = Array.Find(tCars.elems, e => e != null && e.playerInfo.name == "pvp3").playerInfo.char_idx;
            uint tIdB = Array.Find(tCars.elems, e => e != null && e.playerInfo.name == "pvp4").playerInfo.char_idx;
            tA.Receive<EnterScene>((ushort)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
            tB.Receive<EnterScene>((ushort)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
            tB.Finish(tIdB);
            Assert.Equal(InstanceEventType.InstanceEventType_ReadyToOver, tA.Receive<NotifyInstanceInfoUpdate>((ushort)EventWebEnum.kMSGIDX_REP_INSTANCE_UDPATE).type);
            tA.Finish(tIdA);
            NotifyInstanceInfoUpdate tOverA = tA.Receive<NotifyInstanceInfoUpdate>((ushort)EventWebEnum.kMSGIDX_REP_INSTANCE_UDPATE);
            NotifyInstanceInfoUpdate tOverB = tB.Receive<NotifyInstanceInfoUpdate>((ushort)EventWebEnum.kMSGIDX_REP_INSTANCE_UDPATE);
            Assert.Equal(InstanceEventType.InstanceEventType_RaceOver, tOverA.type);
            Assert.Equal(new uint[] { tIdB, tIdA, 0, 0, 0, 0 }, tOverA.m_combat_over.rank_list);
            Assert.Equal(600u, tOverB.m_combat_over.copper);
            Assert.Equal(0u, tOverA.m_combat_over.copper);
            Assert.Equal(ServerWorld.StartCopper + 600, GameScene.Server.World.FindCharacterByName("pvp4").Copper);
        }
    }

    // A test player beside the game's scene: the game's own packet classes over a TcpClient.
    class TestClient : IDisposable
    {
        readonly TcpClient m_Tcp = new TcpClient();
        readonly NetworkStream m_Stream;
        readonly yw.YwEncrypt m_Encrypt = new yw.YwEncrypt();

        public TestClient(string vAccount)
        {
            m_Tcp.Connect("127.0.0.1", GameScene.Server.Port);
            m_Tcp.ReceiveTimeout = 20000;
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
            tSync.AddPlayer(0);
            Send(tSync);
        }

        public void Finish(uint vCharId)
        {
            zenvodor.protocol.c2ss.ReqCalcPvpResult tCalc = new zenvodor.protocol.c2ss.ReqCalcPvpResult();
            tCalc.char_idx = vCharId;
            Send(tCalc);
        }

        public void Send(PacketBase vPacket)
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
