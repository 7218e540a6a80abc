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
        Play.ToMainInterface(vAccount);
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

    // A room that waits more than 15 seconds for its second player is not left with the no-answer tip: the race starts.
    [Fact]
    public void ARoomFilledAfterMoreThan15SecondsStillStartsTheRace()
    {
        ToRoom("onlinewait1");
        EngineLoop.RunFor(16);
        Assert.DoesNotContain(Localization.Get("RACE_ONLINE_CANNOTENTER"), GameScene.Print());
        using (TestClient tOther = new TestClient("onlinewait2"))
        {
            tOther.Join();
            EngineLoop.RunFor(1);
            Assert.Contains("参赛人数[0fa1df] 2/2", GameScene.Print());
            EngineLoop.RunFor(6);
            tOther.Receive<EnterScene>((ushort)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
            EngineLoop.RunFor(3);
            Assert.IsType<GameSceneMainPVP>(GameSceneManager.Singleton().mCurrentLevel);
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
}
