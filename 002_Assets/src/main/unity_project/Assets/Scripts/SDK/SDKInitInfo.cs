using UnityEngine;

// 各渠道InitInfo参数的基类, 由渠道子类(如SDK360InitInfo)补充字段.
public class SDKInitInfo
{
}
