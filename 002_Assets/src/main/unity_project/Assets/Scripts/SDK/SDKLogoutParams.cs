using UnityEngine;

// 各渠道LogoutParams参数的基类, 由渠道子类(如SDK360LogoutParams)补充字段.
public class SDKLogoutParams
{
}
