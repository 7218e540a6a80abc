using UnityEngine;
using Xunit;

public class MainTests
{
    // The login screen's green-hand checkbox unchecked: entering the game opens the main interface (UILogin.InitLevel).
    static void EnterWithoutGreenHand(string vAccount)
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        GameScene.Type("m_NameInput", vAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
    }

    [Fact]
    public void EnteringTheGameOpensTheMainInterfaceWithThePlayersValues()
    {
        EnterWithoutGreenHand("main1");
        Assert.True(Play.Shows("UIMainInterface"));
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("main1");
        string tScreen = GameScene.Print();
        string tMain = tScreen.Substring(tScreen.IndexOf("[UIMainInterface]"));
        Assert.Contains("m_QQNameLabel: main1 | m_PhysicalCountLabel: " + tCharacter.Physical
            + " | m_GoldCoinCount: " + tCharacter.Copper + " | m_DiamondsCount: " + tCharacter.Gold + " |", tMain);
        Assert.Equal(tCharacter.Cars[0].TemplateIdx, DataUserManager.Singleton().GetUserCarPort().GetCurCarData().m_CarID);
        // the current car's name, on the car attributes panel (UIMainCarAttributesPanel.carNameLabel)
        Assert.Contains("carNameLabel: " + DataConfigCar.Singleton().getCarConfigInfo(tCharacter.Cars[0].TemplateIdx).Name + " |", tMain);
    }

    [Fact]
    public void TheStartButtonOpensTheRaceSelection()
    {
        EnterWithoutGreenHand("main2");
        Assert.True(GameScene.Click("UIMainInterface_StartGameButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIRacingSelectionInterface"));
    }
}
