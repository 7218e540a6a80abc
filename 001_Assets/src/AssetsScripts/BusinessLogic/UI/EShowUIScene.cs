/// <summary>
/// EShowUIScene, 界面显示时主界面 3D 场景的显示方式.
/// </summary>
public enum EShowUIScene
{
	None,
	Show2D,
	Show3D,
}
