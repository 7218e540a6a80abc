/// <summary>
/// Grid_Type, 喷漆列表的格子类型: 颜色 (1) 或贴图 (2), 与 UICarPaintListView.setInfo 的 type 参数一致.
/// </summary>
public enum Grid_Type
{
	Grid_Type_Color = 1,
	Grid_Type_Texture = 2,
}
