using UnityEngine;

/// <summary>
/// 排名动画里一行的玩家: 编号, 名字, 分数.
/// </summary>
public interface IUserIdInterface
{
    uint GetUserId();
    string GetPlayerName();
    float GetScore();
}
