/// <summary>
/// 结算界面的播放阶段 (UIResultBase 的 m_PhaseFuncStringArray: PhaseInitShow, PhaseLeftShow, PhaseRightShow).
/// </summary>
public enum PhaseType
{
    Init,
    Left,
    Right,
}
