
/// <summary>
/// Phase data that adds one race result, handed to the car-team result panels' phase handlers.
/// </summary>
public class UIResultCarTeamItemInfo : PhaseInfomation
{
    public GoldenResult_info m_GoldenResult;
}
