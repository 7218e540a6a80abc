
/// <summary>
/// ETipButtonIndex, 小提示的按钮下标.
/// </summary>
public enum ETipButtonIndex
{
    BUTTON_OK,
}
