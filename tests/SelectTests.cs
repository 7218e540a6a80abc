/*
 * Drives the client UI through login, race selection and a level's start screen, then checks what
 * a start leaves behind. ToRaceSelection logs in with the tutorial box unchecked, creates a
 * character only for a new player, and presses the main interface's start button; ToCareerMap then
 * opens the career item. Each start test clears GlobalCacheValueManager.m_LastDataLevelSendInfo
 * before the start click, so the value read afterwards can only come from that start. It compares
 * that value with the level's config entry and with the energy held by the server's character and
 * by the client's user info.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
    // To the race selection, then to the career map.
    static void ToCareerMap(string vAccount, bool vNewPlayer = true)
    {
        ToRaceSelection(vAccount, vNewPlayer);
        Assert.True(GameScene.Click("ScrollView/0/0"));     // the career item (RaceType 0) on the first page
        EngineLoop.RunFor(1);
        Assert.Contains("[UICareerMapInterface]", GameScene.Print());     // its ShowUI override leaves UIBase.IsHide set
    }

    // Into the game without the tutorial (the login screen's green-hand checkbox unchecked), then to the race selection.
    static void ToRaceSelection(string vAccount, bool vNewPlayer)
    {
        Play.ToLogin();
        // Clicked on the login screen before LogIn, because the box is read there; left checked,
        // the account would go into the tutorial instead of the main interface.
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        // Only a new account goes through character creation; calling ToCareerMap with false
        // re-enters a character that already exists.
        if (vNewPlayer)
        {
            GameScene.Type("m_NameInput", vAccount);
            GameScene.Click("UICreateCharacter_Create");
        }
        EngineLoop.RunFor(3);
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void AStartFromTheCareerScreenTakesOneEnergyAndHandsTheLevelToTheGameSceneManager()
    {
        ToCareerMap("select1");
        // Cleared so that the check below can only see a value handed over by this start.
        GlobalCacheValueManager.m_LastDataLevelSendInfo = null;
        Assert.True(GameScene.Click("1001"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UICareerRacingStartInterface"));
        Assert.True(GameScene.Click("UICareerRacingPreparation_StartButton"));
        EngineLoop.RunFor(0.5f);

        DataLevelSendInfo tInfo = (DataLevelSendInfo)GlobalCacheValueManager.m_LastDataLevelSendInfo;
        LevelDataInfo tLevel = DataConfigLevel.Singleton().GetLevelInfoByID(1001);
        Assert.Equal(1001u, tInfo.ID);
        Assert.Equal(tLevel.MapPrefab, tInfo.MapPrefab);
        // Expects one enemy entry per NPC that the level's config asks for; NPC_Count is cast
        // because it is not an int.
        Assert.Equal((int)tLevel.NPC_Count, tInfo.mEnemyInfo.Count);
        Assert.Equal(DataUserManager.Singleton().GetUserCarPort().GetCurCarData().m_CarID, tInfo.mMainCharacterInfo[0].CarID);
        // Read on both sides, so the energy spent on the server and the client's copy must agree.
        Assert.Equal(4f, GameScene.Server.World.FindCharacterByName("select1").Physical);
        Assert.Equal(4f, DataUserManager.Singleton().GetUserInfo().PhysicalCount);
    }

    // The classic mode: its item on the race selection (RaceType 3), its race, the race's map, a level's start screen
    // (UIClassicRacingStartControl: energy, then the entry fee of a replayed level) and its start button.
    [Fact]
    public void AClassicStartTakesOneEnergyAndHandsTheLevelToTheGameSceneManager()
    {
        ToRaceSelection("select4", true);
        Assert.True(GameScene.Click("ScrollView/0/3"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIClassicRacingSelectionInterface"));
        Assert.True(GameScene.Click("scrollView/0/2"));      // the classic race (Race ID 2)
        EngineLoop.RunFor(1);
        Assert.Contains("m_NameLabel: 第1站 ", GameScene.Print());
        Assert.True(GameScene.Click("400001"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIClassicRacingStartInterface"));
        // Cleared after the level's start screen opens, so only the start button can fill it.
        GlobalCacheValueManager.m_LastDataLevelSendInfo = null;
        Assert.True(GameScene.Click("startButton"));
        EngineLoop.RunFor(0.5f);

        DataLevelSendInfo tInfo = (DataLevelSendInfo)GlobalCacheValueManager.m_LastDataLevelSendInfo;
        LevelDataInfo tLevel = DataConfigLevel.Singleton().GetLevelInfoByID(400001);
        Assert.Equal(400001u, tInfo.ID);
        Assert.Equal((uint)tLevel.MainType, tInfo.MainType);
        Assert.Equal(tLevel.ExType, tInfo.SubType);
        Assert.Equal(tLevel.MapPrefab, tInfo.MapPrefab);
        Assert.Equal(4f, GameScene.Server.World.FindCharacterByName("select4").Physical);
    }

    [Fact]
    public void ALockedLevelIsRefusedWithTheGamesTip()
    {
        ToCareerMap("select2");
        Assert.True(GameScene.Click("nextButton"));         // chapter 2
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("2001"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UICareerRacingStartInterface"));
        Assert.Contains("[UITip] Title: " + Localization.Get("RACE_CAREER_CONDITION"), GameScene.Print());
    }

    [Fact]
    public void AStartWithoutEnergyEndsAtTheGamesTip()
    {
        ToCareerMap("select3");
        // Energy is zeroed on the server only; logging in again with false skips creation and
        // makes the client load the empty value.
        GameScene.Server.World.FindCharacterByName("select3").Physical = 0;
        ToCareerMap("select3", false);
        GameScene.Click("1001");
        EngineLoop.RunFor(1);
        // Cleared after the level click, so only the start button could set it again.
        GlobalCacheValueManager.m_LastDataLevelSendInfo = null;
        Assert.True(GameScene.Click("UICareerRacingPreparation_StartButton"));
        EngineLoop.RunFor(1);
        // Still null because the refused start never handed a level over.
        Assert.Null(GlobalCacheValueManager.m_LastDataLevelSendInfo);
        Assert.Contains("[UITip] Title: " + Localization.Get("COMMON_BUY"), GameScene.Print());
    }
}
