/*
 * Times laps by adding each frame's duration and records a best lap once every registered trigger
 * reports the player active. Triggers join the list through AddItem, and
 * GetIsPrePlayerTriggerActive checks the trigger before a given one in list order, so list order
 * is the order the course is crossed. When all are active, LateUpdate resets them, keeps the lower
 * time as best, and restarts the clock.
 */
using UnityEngine;
using System.Collections.Generic;

public class LapManager : MonoBehaviour 
{
	private static LapManager m_Interface;
	public List<TriggerEnter> TriggerList = new List<TriggerEnter>();
	public float playerCurrentTime = 0;

	/// <summary>
	/// Starts at one hour (3600 seconds), so any first lap under an hour becomes the best.
	/// </summary>
	public float playerBestTime = 60*60;

	
	void Awake () {
		m_Interface = this;
		
	}
	public void AddItem(TriggerEnter pItem)
	{
		TriggerList.Add(pItem);
	}


	public int GetPlayerCurrentTime() { return (int)playerCurrentTime; }
	public int GetPlayerBestTime() { return (int)playerBestTime; }

	public bool GetIsPrePlayerTriggerActive(TriggerEnter Item)
	{
		// The first trigger has no predecessor, so it always counts as ready.
		if(TriggerList.IndexOf(Item) == 0)
		{
			return true;
		}
		
		return TriggerList[TriggerList.IndexOf(Item)-1].GetPlayerActive();
	}

	
	public static LapManager Singleton()
	{
		return m_Interface;
	}
	void Start () {
		
	}

	void LateUpdate () 
	{
		playerCurrentTime+= Time.deltaTime;



		// With no triggers registered this stays true, and the clock restarts every frame.
		bool tmp = true;
		foreach(TriggerEnter pT in TriggerList)
		{
			if(!pT.GetPlayerActive()) tmp= false;
		}
		
		if(tmp)
		{
			ResetPlayerActive();
			if(playerCurrentTime < playerBestTime)
			{
				playerBestTime = playerCurrentTime;
			}
			playerCurrentTime = 0;
		}


	}


	void ResetPlayerActive()
	{
		foreach(TriggerEnter pT in TriggerList)
		{
			pT.ResetPlayerActive();
		}
	}
	public string GetCurrentStringTime()
	{
		return intToDataTimeStr((int)(playerCurrentTime * 100));
	}
	public string GetBsetStringTime()
	{
		return intToDataTimeStr((int)(playerBestTime * 100));	
	}
	
	/// <summary>
	/// Takes hundredths of a second: 12345 gives i=2, j=3, k=45 and returns "02:03:45".
	/// </summary>
	public string intToDataTimeStr(int time)
	{
		
		int i =time / 100/60;
		int j = time /100 % 60;
		int k = time %  100;
		string str = string.Empty;
		
		if(i > 0)
		{
			if(i < 10)
			{
				str = "0" + i.ToString() + ":";
			}
			else
			{
				str = i.ToString() + ":";
			}
			
		}
		else
		{
			str = "00" + ":";
		}
		if(j > 0)
		{
			if(j < 10)
			{
				str = str + "0" + j.ToString() + ":";
			}
			else
			{
				str = str + j + ":";
			}
		}
		else 
		{
			str += "00:";
		}
		
		if(k < 10)
		{
			str = str + "0" + k;
		}
		else
		{
			str += k;
		}
		return str;
	}
}
