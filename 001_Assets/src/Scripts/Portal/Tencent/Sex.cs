/// <summary>
/// 腾讯用户的性别 (服务器返回的用户信息里的 sex 属性).
/// </summary>
public enum Sex
{
    Unknown = 0,
    Male = 1,
    Female = 2,
}
