
/// <summary>
/// ShowBackInfo, 从别的界面打开商店: 打开哪一页 (1 是钻石), 返回时回到哪个界面的哪一页.
/// </summary>
public class ShowBackInfo
{
    public int openTab;
    public string backName;
    public object backTab;
}
