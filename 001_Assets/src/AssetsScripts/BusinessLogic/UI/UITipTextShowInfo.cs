/// <summary>
/// UITipTextShowInfo, 飘字提示的参数: 文字和显示的秒数.
/// </summary>
public class UITipTextShowInfo
{
	public UITipTextShowInfo(string vText, float vTime)
	{
		m_Text = vText;
		m_Time = vTime;
	}

	public string m_Text;
	public float m_Time;
}
