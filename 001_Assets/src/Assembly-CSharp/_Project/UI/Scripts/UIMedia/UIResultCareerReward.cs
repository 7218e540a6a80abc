using UnityEngine;

/// <summary>
/// 缺星提示信息 纯C#对象
/// </summary>
public class UILackStarTipInfo
{
    /// <summary>
    /// 数据信息
    /// </summary>
    public CareerTipConfigInfo tipInfo;

    /// <summary>
    /// Plain fields with no initial values; each stays zero or null until assigned.
    /// </summary>
    public int index;

    public int value;

    public uint passId;
    public GameCarPlayer m_carPlayer;

}
