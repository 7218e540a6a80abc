
/// <summary>
/// LoginRegBtnType, 打开登录界面的方式 (登录界面 ShowUI 的参数): 游客, 账号, 渠道 SDK, 腾讯.
/// </summary>
public enum LoginRegBtnType
{
    TOURIST,
    ACCOUNT,
    MYSDK,
    TENCENT,
}
