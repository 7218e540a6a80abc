/// <summary>
/// AlphaType, 新手引导界面里可以变暗或高亮的面板: m_AlphaPanelList 的下标.
/// </summary>
public enum AlphaType
{
	Steer,
	Break,
	No2,
}
