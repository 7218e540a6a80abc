/// <summary>
/// 第三方平台上玩家账号的标记 (IxvoNoThirdParty.playerFlag).
/// </summary>
public enum PlayerFlag
{
}
