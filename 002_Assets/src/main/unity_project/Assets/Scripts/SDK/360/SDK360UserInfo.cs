/*
 * Profile strings that SDK360.SetUserInfo sends to setUserInfo in declaration order.
 */
using UnityEngine;

public class SDK360UserInfo : SDKUserInfo
{
    public string Id;
    public string Name;
    public string Avatar;
    public string Sex;
    public string Area;
    public string Nick;
}
