using UnityEngine;
using Xunit;

public class ActivityGirlDebugTests
{
    // A new player in the main interface (the green-hand tutorial unticked).
    static DataUserInfo MainInterface(string vAccount)
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        GameScene.Type("m_NameInput", vAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        return DataUserManager.Singleton().GetUserInfo();
    }

    static ServerCharacter ServerPlayer(string vName)
    {
        return GameScene.Server.World.FindCharacterByName(vName);
    }

    // The activity screen's sign-in page (the fifth tag): signing gives the day's reward and the page then says so.
    [Fact]
    public void TheSignInPageSaysTheDayIsSignedAfterItsReward()
    {
        DataUserInfo tInfo = MainInterface("act11");
        Assert.True(GameScene.Click("UIMainInterface_ActivityButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("TagItem(Clone)#5"));
        EngineLoop.RunFor(1);
        Assert.Contains("SignButton: 签到 |", GameScene.Print());
        Assert.True(GameScene.Click("SignButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(ServerWorld.StartCopper + 2000, tInfo.CoinCount);
        Assert.Contains("SignButton: 今日已签到 |", GameScene.Print());
    }

    // The activity page (the first tag) lists Active.xml's tasks with their progress.
    [Fact]
    public void TheActivityPageListsTheActiveTasks()
    {
        MainInterface("act12");
        GameScene.Click("UIMainInterface_ActivityButton");
        EngineLoop.RunFor(1);
        string tScreen = GameScene.Print();
        for (uint i = 1; i <= DataConfigActive.Singleton().GetActiveCount(); i++)
            Assert.Contains("Info: " + DataConfigActive.Singleton().GetConfigInfoWithID(i).Intro + " | Step: ", tScreen);
    }
}
