/*
 * Gives portal code Unix-second time stamps and a per-device hash. The server time stamp is the
 * local UTC clock shifted by mTimeStampOffset. The hash is kept in PlayerPrefs: it is built once
 * from a time stamp, a salt and the device id, MD5-hashed, and reused until CleanPlayerInfo
 * empties it.
 */
using System;
using UnityEngine;

public class IxvoNo_Base:Controller
{
	public int mTimeStampOffset = 0;
    public string mPortalURL = "http://203.0.113.10/portal";

	private static Int64 GetTimeStampInt64()
	{
		// Convert.ToInt64 rounds the fractional seconds to the nearest whole second instead of
		// truncating.
		return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
	}
	
	public string GetServerTimeStamp()
	{        
		return GetServerTimeStampInt64().ToString();
	}
	
	private Int64 GetServerTimeStampInt64()
	{
		// The offset is added in seconds; for example, a local value of 1000 with an offset of -5
		// gives 995.
		return GetTimeStampInt64() + mTimeStampOffset;
	}	

	protected virtual void OnEnable() 
	{
	}
	
	protected virtual void OnDisable() 
	{
	}

	public static string GetTimeStamp()
	{
		return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
	}

	public static void CleanPlayerInfo ()
	{
		PlayerPrefs.SetString ("3rdParty_ClientHash", string.Empty);
	}

	public static void SaveHash (string vHash)
	{
		PlayerPrefs.SetString ("3rdParty_ClientHash", vHash);
	}
    public static string GetDeviceHash()
    {
        string vHash = PlayerPrefs.GetString("3rdParty_ClientHash");
		// PlayerPrefs.GetString returns an empty string for a missing key, so this branch runs on
		// first use and after CleanPlayerInfo.
		if(vHash == string.Empty)
		{
			// The current time stamp is part of the input, so each regenerated hash differs from
			// the one it replaces.
			vHash = GetTimeStamp() + "DEVICE_HASH_SALT_PLACEHOLDER" + GlobalConst.UDID();
			
			vHash = TextEncode.Convert.MD5ByString(vHash);
			SaveHash (vHash);		
		}
		return vHash;
      }

	public static string GetUserHash(){
		return TencentUserDataMgr.Singleton().m_TencentLoginResult.openId;
	}
}
