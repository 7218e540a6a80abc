/*
 * Drives a returning player's client through three activities and checks the counts in the
 * client's user info against the expected rewards: the day's sign-in reward, an activation code's
 * diamonds, and a race result that finishes a task and reaches an achievement. Every test starts
 * with Returning, then reads coins, diamonds and flags from the object it returns after each step.
 * Send and Show post an event through the main scene's event sender, then run one frame so the
 * answer is handled before the next assertion.
 */
using UnityEngine;
using Xunit;
using static zenvodor.protocol.c2ss;

public class ActivityTests
{
    // A player past the tutorial (the server's guide flag set), logged in again: the game enters the main scene.
    static DataUserInfo Returning(string vAccount)
    {
        Play.NewPlayer(vAccount);
        // The flag is set on the server's character between its creation and the next login, so
        // that login reads it.
        GameScene.Server.World.FindCharacterByName(vAccount).ClientSettings.client_settings.guide_race_flag = 1;
        Play.ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
        // The tests read this object's counts after later frames, so each check sees the values
        // held at that moment.
        return DataUserManager.Singleton().GetUserInfo();
    }

    static void Send(uint vEvent, object vPacket)
    {
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(vEvent, vPacket);
        EngineLoop.RunFor(1);
    }

    static void Show(string vScreen)
    {
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, vScreen);
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void TheDaySignInGivesTheDaysRewardAndASecondOneTheSameDayIsRefused()
    {
        DataUserInfo tInfo = Returning("act1");
        Assert.True(Play.Shows("UILoginReward"));
        ulong tCoins = tInfo.CoinCount;
        GameScene.Click("UILoginReward_RewardButton");
        EngineLoop.RunFor(1);
        // The first day's reward is 2000 coins, so 5000 before gives 7000 after; a day count of 1
        // marks the first day as claimed.
        Assert.Equal(tCoins + 2000, tInfo.CoinCount);
        Assert.Equal(1, tInfo.last_enter_day_count);
        Assert.Contains("m_dateLabel: 已领取", GameScene.Print());

        // A second login on the same day: the sign-in screen no longer opens on its own.
        tInfo = Returning("act1");
        Assert.False(Play.Shows("UILoginReward"));
        Assert.Equal(0, tInfo.online_awards);
        ReqOnlineReceiveAwards tReq = new ReqOnlineReceiveAwards();
        tReq.online_type = zenvodor.app.award.OnlineType.kOnlineAwards;
        // The online award request is refused here: coins stay at tCoins + 2000 and the day count
        // stays at 1.
        Send(GameEvent.WebEvent.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, tReq);
        Assert.Equal(tCoins + 2000, tInfo.CoinCount);
        Assert.Equal(1, tInfo.last_enter_day_count);
    }

    [Fact]
    public void AnActivationCodeGivesItsRewardOnceAndAUsedCodeIsRefused()
    {
        DataUserInfo tInfo = Returning("act2");
        ulong tDiamonds = tInfo.DiamondCount;
        Show("UIActivity");
        Assert.True(GameScene.Click("TagItem(Clone)#7"));      // the last tag: the activation code's page
        GameScene.Type("CodeInput", "607020c2315e46a1");
        GameScene.Click("AwardButton");
        EngineLoop.RunFor(1);
        Assert.Equal(tDiamonds + 30, tInfo.DiamondCount);
        Assert.Contains(Localization.Get("UIActivity_25"), GameScene.Print());

        // The same code is sent again, this time straight through the network manager; diamonds
        // stay at +30 and the used-code message shows.
        ActivityNetManager.Instance.ReqDrawCodeAward("607020c2315e46a1");
        EngineLoop.RunFor(1);
        Assert.Equal(tDiamonds + 30, tInfo.DiamondCount);
        Assert.Contains(Localization.Get("UIActivity_26"), GameScene.Print());

        // the screen's close button goes back to the main interface
        Assert.True(GameScene.Click("UIActivity/CloseButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UIActivity"));
        Assert.True(Play.Shows("UIMainInterface"));
    }

    [Fact]
    public void ARaceFinishesTheTaskWhoseRewardIsTakenAndReachesAnAchievement()
    {
        DataUserInfo tInfo = Returning("act3");
        ulong tCoins = tInfo.CoinCount;
        ReqCalcInstanceResult tResult = new ReqCalcInstanceResult();
        // First place in instance type 1001 is the result that finishes task 1 and reaches
        // achievement 1.
        tResult.result.instance_type_idx = 1001;
        tResult.result.ranking = 1;
        Send(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tResult);
        Assert.True(TaskDataManager.Instance.GetTaskInfo(1).isDrawState);
        Assert.True(AchievementDataManager.Singleton().HasReward(1));
        Assert.Equal("初出茅庐", AchievementDataManager.Singleton().GetFristNewAchievement(false).Title);

        // the profile's honours: the race achievement's stage is reached and its reward can be taken
        Show("UIProfile");
        Assert.True(GameScene.Click("honor0"));
        EngineLoop.RunFor(1);
        Assert.Contains("m_txt_title: 初出茅庐", GameScene.Print());
        Assert.True(GameScene.Click("TakeButton"));
        EngineLoop.RunFor(1);
        // Taking the achievement's reward clears its pending flag.
        Assert.False(AchievementDataManager.Singleton().HasReward(1));

        Show("UITask");
        ulong tRaceCoins = tInfo.CoinCount;
        GameScene.Click("HandleButton");
        EngineLoop.RunFor(1);
        // The task's reward is 1000 coins, and once it is taken the task is gone, so the lookup
        // returns null.
        Assert.Equal(tRaceCoins + 1000, tInfo.CoinCount);
        Assert.Null(TaskDataManager.Instance.GetTaskInfo(1));
    }
}
