
/// <summary>
/// PartScreenParamInfo, 打开改装/部件界面的参数: 哪辆车, 哪个部件位, 打开哪一页, 或者要升级的部件.
/// </summary>
public class PartScreenParamInfo
{
    public GameCarParameter carInfo;
    public int partPos;
    public int selectType;
    public DataItemInfo subItemInfo;
}
