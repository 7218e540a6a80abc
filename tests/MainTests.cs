/*
 * Two checks on the main interface for a new character: the shown name, energy, coins, diamonds
 * and current car match the server's character, and the start button opens the race selection.
 */
using UnityEngine;
using Xunit;

public class MainTests
{
    [Fact]
    public void EnteringTheGameOpensTheMainInterfaceWithThePlayersValues()
    {
        Play.ToMainInterface("main1");
        Assert.True(Play.Shows("UIMainInterface"));
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("main1");
        string tScreen = GameScene.Print();
        // Only the main interface's part of the printed screen is searched, so labels printed
        // earlier by another panel cannot satisfy the checks below.
        string tMain = tScreen.Substring(tScreen.IndexOf("[UIMainInterface]"));
        Assert.Contains("m_QQNameLabel: main1 | m_PhysicalCountLabel: " + tCharacter.Physical
            + " | m_GoldCoinCount: " + tCharacter.Copper + " | m_DiamondsCount: " + tCharacter.Gold + " |", tMain);
        // The client's current car is expected to be the server's first car.
        Assert.Equal(tCharacter.Cars[0].TemplateIdx, DataUserManager.Singleton().GetUserCarPort().GetCurCarData().m_CarID);
        // the current car's name, on the car attributes panel (UIMainCarAttributesPanel.carNameLabel)
        Assert.Contains("carNameLabel: " + DataConfigCar.Singleton().getCarConfigInfo(tCharacter.Cars[0].TemplateIdx).Name + " |", tMain);
    }

    [Fact]
    public void TheStartButtonOpensTheRaceSelection()
    {
        Play.ToMainInterface("main2");
        Assert.True(GameScene.Click("UIMainInterface_StartGameButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIRacingSelectionInterface"));
    }
}
