using System;
using UnityEngine;
using Xunit;
using zenvodor.app.scene;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

// The online race as a user reaches it: the race selection's 在线赛 (Race.xml's row, opened by its task), the mode,
// grade and car screens, and the room; a second player (TestClient) fills the room.
public class OnlineRaceTests
{
    // A new character at the race selection, where the online race is closed until task 1 ("finish career level 1001")
    // is done: its race result goes to the server, its reward is taken from the task list, and the selection, left by
    // its return button and opened again, shows the online race open.
    internal static void ToRaceSelectionPastTask1(string vAccount)
    {
        Play.ToMainInterface(vAccount);
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        // Item 7 of the selection and the user's instance data must both still say closed before
        // the task.
        Assert.False(GameScene.Find("ScrollView/1/7").GetComponent<UIRacingTypeControl>().canEntry);
        Assert.False(DataUserManager.Singleton().GetUserInstance().IsRaceOpen(7));
        // The result of career level 1001, ranked first, is sent straight through NetEventSender
        // instead of racing it.
        ReqCalcInstanceResult tResult = new ReqCalcInstanceResult();
        tResult.result.instance_type_idx = 1001;
        tResult.result.ranking = 1;
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tResult);
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIMainInterface_MissionButton"));
        EngineLoop.RunFor(1);
        // HandleButton takes the task's reward; the selection is then left and reopened so it is
        // rebuilt with the race open.
        Assert.True(GameScene.Click("HandleButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIRacingSelectionInterface/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(1);
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void TheRaceSelectionsOnlineRaceLeadsThroughItsScreensIntoARoomAndItsLevel()
    {
        ToRaceSelectionPastTask1("online1");
        // the selection's item and the shop's ticket agree that the race is open
        Assert.True(GameScene.Find("ScrollView/1/7").GetComponent<UIRacingTypeControl>().canEntry);
        Assert.True(DataUserManager.Singleton().GetUserInstance().IsRaceOpen(7));
        Assert.True(GameScene.Click("ScrollView/1/7"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIOnlineRaceModelSelection"));
        // the mode screen's guide flag goes to the server, which answers it: no time-out tip
        EngineLoop.RunFor(16);
        Assert.DoesNotContain("[UITip]", GameScene.Print());
        Assert.True(GameScene.Click("doubleModelButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("button_1"));          // grade 1 (its delay measured with pings)
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIOnlineRaceCarSelection"));
        Assert.True(GameScene.Click("okButton"));           // the starting car, selected
        EngineLoop.RunFor(1);
        // One of two places is taken until the second client joins.
        Assert.Contains("参赛人数[0fa1df] 1/2", GameScene.Print());

        using (TestClient tOther = new TestClient("online2"))
        {
            // The second client joins over its own connection; the room screen must see it within
            // one second.
            tOther.Join();
            EngineLoop.RunFor(1);
            Assert.Contains("参赛人数[0fa1df] 2/2", GameScene.Print());
            // the server's count-down ends after the room screen's: the room waits for EnterScene and enters the level
            EngineLoop.RunFor(6);
            // The other client's EnterScene must carry the Pvp rule.
            Assert.Equal(InstanceRuleType.Pvp, tOther.Receive<EnterScene>((ushort)EventWebEnum.kMSGIDX_REP_ENTER_SCENE).instance_create_rules.sub_rule_type);
            // Sixteen more seconds for the level to load; the current level must then be the PVP
            // scene with no refusal text.
            EngineLoop.RunFor(16);
            Assert.IsType<GameSceneMainPVP>(GameSceneManager.Singleton().mCurrentLevel);
            Assert.DoesNotContain(Localization.Get("RACE_ONLINE_CANNOTENTER"), GameScene.Print());
        }
    }
}
