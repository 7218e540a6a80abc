/// <summary>
/// 一个要加载到本地的头像：玩家ID与头像地址
/// </summary>
public class PortraitData
{
    /// <summary>
    /// Player ID whose portrait is loaded from m_sLoadURL.
    /// </summary>
    public uint m_iDataId;
    public string m_sLoadURL;
}
