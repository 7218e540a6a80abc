
/// <summary>
/// DialogBoxEvent, 对话框发出的事件 (登出事件的参数).
/// </summary>
public enum DialogBoxEvent
{
    Logout,
}
