using UnityEngine;

// 各渠道LoginParams参数的基类, 由渠道子类(如SDK360LoginParams)补充字段.
public class SDKLoginParams
{
}
