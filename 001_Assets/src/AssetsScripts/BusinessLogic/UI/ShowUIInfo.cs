/// <summary>
/// ShowUIInfo, 显示界面的参数: 界面名和传给界面 ShowUI 的参数.
/// </summary>
public class ShowUIInfo
{
	public ShowUIInfo()
	{
	}

	public ShowUIInfo(string vUIName, object vSender)
	{
		UIName = vUIName;
		pSender = vSender;
	}

	public string UIName;
	public object pSender;
}
