using UnityEngine;

/// <summary>
/// RewardShowInfo, 一个奖励的显示: 名字, 说明, 图标, 数量的文字.
/// </summary>
public class RewardShowInfo
{
    public string Name = string.Empty;
    public string intro = string.Empty;
    public string intro2 = string.Empty;
    public string intro3 = string.Empty;
    public Texture texture;
    public string value_str = string.Empty;
}
