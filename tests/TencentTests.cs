using UnityEngine;
using Xunit;

// A new QQ user (the Tencent channel, whose login screen has no tutorial box) plays the tutorial, clicks through
// its end to the main interface, then invites QQ friends and shares the car show's picture through the Tencent SDK.
public class TencentTests
{
    static bool WaitForStep(string vTitle)
    {
        // False if the step's hint hasn't appeared by the limit of 900.
        return EngineLoop.RunUntil(() =>
        {
            UIMainGame_GreenHand_Control_Hint tHint = UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand_Hint") as UIMainGame_GreenHand_Control_Hint;
            return tHint.mGreenHandShowAni.gameObject.activeSelf && tHint.mGreenHandHintTitle.text == vTitle;
        }, 900);
    }

    static void Tilt(float vX)
    {
        // x tilts the device for one frame. z = -1 is the resting tilt it returns to.
        EngineLoop.Acceleration = new Vector3(vX, 0f, -1f);
        EngineLoop.RunFor(1);
        EngineLoop.Acceleration = new Vector3(0f, 0f, -1f);
    }

    // A new QQ user (signed in as vName) through the tutorial to the main interface.
    public static void ThroughTheTutorial(string vName)
    {
        PlatformAccount.TypedName = vName;
        PlatformAccount.TypedPassword = "pw";
        GameScene.Channel = "Tencent";
        try
        {
            // Only the login screen needs the Tencent channel. It is reset right after, whether or
            // not ToLogin throws.
            Play.ToLogin();
        }
        finally { GameScene.Channel = string.Empty; }
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        GameScene.Type("m_NameInput", vName);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(2);
        GameScene.Click("UIChooseControl/1");
        GameScene.Click("UIChooseControl/Return");
        Assert.True(WaitForStep("右转弯"));
        // Each tilt answers the hint shown before it: right, then left.
        Tilt(1f);
        Assert.True(WaitForStep("左转弯"));
        Tilt(-1f);
        Assert.True(WaitForStep("漂移"));
        // The tilt is held left with space pressed through the drift step, then released once the
        // next hint shows.
        EngineLoop.Acceleration = new Vector3(-1f, 0f, -1f);
        EngineLoop.PressKey(KeyCode.Space);
        Assert.True(WaitForStep("喷火"));
        EngineLoop.Acceleration = new Vector3(0f, 0f, -1f);
        EngineLoop.ReleaseKey(KeyCode.Space);
        EngineLoop.PressKey(KeyCode.LeftShift);
        // Runs the race to the tutorial's result screen, with a longer limit of 1800.
        Assert.True(EngineLoop.RunUntil(() => Play.Shows("UIGameResult_GreenHand"), 1800));
        EngineLoop.RunFor(3);
        Assert.True(GameScene.Click("UIGameResult_GreenHand/MaskBg"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIGetNewCarInterface_GreenHand/OKButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIMainGame_GreenHand_Over/MaskBg"));
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UIMainInterface"));
        Assert.False(Play.Shows("UIMainGame_GreenHand"));
    }

    [Fact]
    public void AQQUserFinishesTheTutorialThenInvitesFriendsAndSharesTheCarShow()
    {
        ThroughTheTutorial("qq_tut");
        // the invite and the share are sent through the SDK, whose success closes each screen
        Assert.True(GameScene.Click("UIMainInterface_InviteButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UITencentInvite"));
        Assert.True(GameScene.Click("UITencentInvite/FriendButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UITencentInvite"));
        Assert.True(GameScene.Click("UIMainInterface_ShowCarDetailButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIShowCarDetailInterface/ShareButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UITencentShareBigPic"));
        Assert.True(GameScene.Click("UITencentShareBigPic/ZoneButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UITencentShareBigPic"));
    }
}
