/*
 * Holds a display name and a Unity texture for one reward entry.
 */
using UnityEngine;

/// <summary>
/// 一项奖励的显示信息：名字和图标（物品、赛车或属性）
/// </summary>
public class BaseItemConfigInfo
{
    public string Name;
    public Texture texture;
}
