
/// <summary>
/// ShowPackAndBackInfo, 从别的界面打开背包: 按大类/小类筛选, 返回时回到哪个界面的哪一页, 哪辆车.
/// </summary>
public class ShowPackAndBackInfo
{
    public int mainType;
    public int subType;
    /// <summary>
    /// backScreenId and backTab only say where to return; carInfo is the car the bag was opened
    /// for.
    /// </summary>
    public string backScreenId;
    public int backTab;
    public GameCarParameter carInfo;
}
