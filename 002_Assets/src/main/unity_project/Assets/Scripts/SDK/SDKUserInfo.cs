using UnityEngine;

// 各渠道UserInfo参数的基类, 由渠道子类(如SDK360UserInfo)补充字段.
public class SDKUserInfo
{
}
