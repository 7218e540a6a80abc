// Stand-in for the UC game SDK (vendor): the zone notice the login screen sends goes nowhere here.
using UnityEngine;

public static class UCGameSdk
{
	public static void notifyZone(string zoneName, string roleId, string roleName)
	{
		Debug.Log("UCGameSdk.notifyZone " + zoneName + " " + roleId + " " + roleName);
	}
}
