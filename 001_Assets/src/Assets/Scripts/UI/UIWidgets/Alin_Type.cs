/// <summary>
/// Alin_Type, 列表的对齐方向.
/// </summary>
public enum Alin_Type
{
	Alin_Type_Left,
	Alin_Type_Right,
}
