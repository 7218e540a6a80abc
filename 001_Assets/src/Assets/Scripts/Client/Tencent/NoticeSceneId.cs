// 腾讯MSDK公告的场景
public enum NoticeSceneId
{
    /// <summary>
    /// Starts at 1, so zero, the default, names no scene.
    /// </summary>
    ShowAlertBeforeLogin = 1,
    ShowScrollAfterLogin = 2,
}
