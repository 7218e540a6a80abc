
/// <summary>
/// PARTS_VIEW_EDIT_STATU, 改装界面打开的页 (PartScreenParamInfo.selectType).
/// </summary>
public enum PARTS_VIEW_EDIT_STATU
{
    EDIT_ONLY = 1,
}
