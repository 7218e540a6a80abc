using Xunit;

// The login screen's tutorial box: the login screen answers the character itself, so the loading screen under it does
// not start the tutorial too; unticked, a new player gets the main interface alone, without the tutorial's control choice.
public class GreenHandBoxTests
{
    [Fact]
    public void UntickingTheTutorialBoxGivesTheMainInterfaceAlone()
    {
        // ToMainInterface unticks m_GreenHandCheckBox before logging in, so neither the control
        // choice nor the loading screen may stay up.
        Play.ToMainInterface("box_off");
        Assert.True(Play.Shows("UIMainInterface"));
        Assert.False(Play.Shows("UIChooseControl"));
        Assert.False(Play.Shows("UILoadingProgress"));
    }
}
