using UnityEngine;
using Xunit;

public class SelectTests
{
    // Into the game without the tutorial (the login screen's green-hand checkbox unchecked), then to the career map.
    static void ToCareerMap(string vAccount, bool vNewPlayer = true)
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        if (vNewPlayer)
        {
            GameScene.Type("m_NameInput", vAccount);
            GameScene.Click("UICreateCharacter_Create");
        }
        EngineLoop.RunFor(3);
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("ScrollView/0/0"));     // the career item (RaceType 0) on the first page
        EngineLoop.RunFor(1);
        Assert.Contains("[UICareerMapInterface]", GameScene.Print());     // its ShowUI override leaves UIBase.IsHide set
    }

    [Fact]
    public void AStartFromTheCareerScreenTakesOneEnergyAndHandsTheLevelToTheGameSceneManager()
    {
        ToCareerMap("select1");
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
        Assert.Equal((int)tLevel.NPC_Count, tInfo.mEnemyInfo.Count);
        Assert.Equal(DataUserManager.Singleton().GetUserCarPort().GetCurCarData().m_CarID, tInfo.mMainCharacterInfo[0].CarID);
        Assert.Equal(4f, GameScene.Server.World.FindCharacterByName("select1").Physical);
        Assert.Equal(4f, DataUserManager.Singleton().GetUserInfo().PhysicalCount);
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
        GameScene.Server.World.FindCharacterByName("select3").Physical = 0;
        ToCareerMap("select3", false);
        GameScene.Click("1001");
        EngineLoop.RunFor(1);
        GlobalCacheValueManager.m_LastDataLevelSendInfo = null;
        Assert.True(GameScene.Click("UICareerRacingPreparation_StartButton"));
        EngineLoop.RunFor(1);
        Assert.Null(GlobalCacheValueManager.m_LastDataLevelSendInfo);
        Assert.Contains("[UITip] Title: " + Localization.Get("COMMON_BUY"), GameScene.Print());
    }
}
