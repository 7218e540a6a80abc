/*
 * Describes one server entry: its id, name, description and an int holding EType bit flags, e.g.
 * 1|2|32 = 35 for a normal, hot server open to registration.
 */
using UnityEngine;

public class ServerInfo
{
    public enum EType
    {
        ET_Normal       = 1 << 0,       //1 正常
        ET_Hot          = 1 << 1,       //2 热门
        ET_CanPay       = 1 << 2,       //4 付费玩家可以充值
        ET_AllCanPay    = 1 << 3,       //8 非付费玩家可以充值
        ET_UserManager  = 1 << 4,       //16 管理员玩家
        ET_CanLogin     = 1 << 5,       //32 可以注册
    }
    public uint id;
    public string name;
    public string desc;
    public int type;
}
