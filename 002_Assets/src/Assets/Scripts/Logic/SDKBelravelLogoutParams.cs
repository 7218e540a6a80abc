/*
 * Belravel logout options; auto-login is reset unless set otherwise.
 */
using UnityEngine;

public class SDKBelravelLogoutParams : SDKLogoutParams
{
	public bool resetAutoLogin = true;
}
