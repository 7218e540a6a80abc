using UnityEngine;

// 各渠道PayInfo参数的基类, 由渠道子类(如SDK360PayInfo)补充字段.
public class SDKPayInfo
{
}
