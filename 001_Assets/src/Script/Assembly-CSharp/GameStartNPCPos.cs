/*
 * Supplies NPC start positions beside this marker. Each decimal digit 1 in RefreshValue requests
 * one distinct random road-center lane. The start point is placed that lane's offset inward from
 * the wall found by a sideways ray. In the editor the marker snaps onto the road once and draws an
 * icon chosen by its name.
 */
using UnityEngine;
using System.Collections.Generic;

public class StructNPCInitPos
{
	public Vector3 InitPos;
	public List<Vector3> CenterPath;
	
	public StructNPCInitPos(Vector3 Pos,List<Vector3> Path)
	{
		InitPos = Pos;
		CenterPath = Path;
	}
}

public class GameStartNPCPos : MonoBehaviour 
{
    public EDirector mDirector;

	public bool IsInit = false;
	public bool IsRandomStart = false;
	public bool IsRevertPath = false;
	public EGameMainType[] m_MainType;
    public EGameRuleType[] m_SubType;

    public string RefreshValue = "0";
	private bool mIsActiveWithPlayerMove = false;

	public List<StructNPCInitPos> GetInitStartPos()
	{
		if(RefreshValue == null || RefreshValue == string.Empty)
		{
			RefreshValue = "0";
		}
		
		List<StructNPCInitPos> TmpList = new List<StructNPCInitPos>();
		
		// Without random start, or with no road paths, the list comes back empty.
		if(!IsRandomStart)
		{
			return TmpList;
		}
		
		if(GameSceneCenterPathManager.Singleton() == null)
		{
			return TmpList;
		}
		
		if(GameSceneCenterPathManager.Singleton().GetRoadPath().Count <= 0)
		{
			return TmpList;
		}
		
		TmpList.Clear();
		
		List<int> InitCenterIndexList = GetInitCenterIndex();

		for(int i = 0; i < InitCenterIndexList.Count; ++i)
		{
			float RoadCenterDistances = GameSceneCenterPathManager.Singleton().GetCenterPath()[InitCenterIndexList[i]].RoadCenterDistances;
			RaycastHit Hit;
			// The ray and wall hit are the same for every lane; only the inward offset differs. A
			// missed ray adds nothing, so the list can hold fewer positions than requested.
			if(Physics.Raycast(transform.position,IsRevertPath? transform.right : -transform.right,out Hit, float.PositiveInfinity,
			1 << LayerMask.NameToLayer("Collider")))
			{
				TmpList.Add(new StructNPCInitPos(Hit.point + (transform.position - Hit.point).normalized*RoadCenterDistances,
					GameSceneCenterPathManager.Singleton().GetCenterPath()[InitCenterIndexList[i]].RoadCenterPath));
			}
		}
		
		return TmpList;
	}
	
	public void SetActiveWithPlayerMove(bool IsActive)
	{
		// Passing false disables the whole component rather than clearing the flag.
		if(!IsActive)
		{
			enabled = false;
			return;
		}
		mIsActiveWithPlayerMove = IsActive;
		
		if(transform.childCount > 0)
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	private List<int> GetInitCenterIndex()
	{
		List<int> TmpList = new List<int>();
		// int.Parse throws on non-numeric text. Example: "1011" has three digits 1, so three lanes
		// are picked; zero or negative values pick none.
		int Tmp = int.Parse(RefreshValue);
		int Count = 0;
		
		while(Tmp > 0)
		{
			if(Tmp%10 == 1)
			{
				Count++;
			}
			Tmp/=10;
		}
		
		for(int i = 0; i < Count; ++i)
		{
			int Precent = 0;
			// Retries until an unused index appears. It gives up after about 1000 repeats, or when
			// a negative index comes back.
			while(true)
			{
				int RandomIndex = GameSceneCenterPathManager.Singleton().GetRandomCenterIndex(IsRevertPath);
				if(RandomIndex < 0)
				{
					break;
				}
				if(!TmpList.Contains(RandomIndex))
				{
					TmpList.Add(RandomIndex);
					break;
				}
				++Precent;
				if(Precent > 1000)
				{
					Debug.LogError("UnLuck!!! Cant Init NPC Start Pos!!!");
					break;
				}
			}
		}
		
		return TmpList;
	}
	
	void OnDrawGizmos()
	{
        // Drops the marker onto the road below and tilts its forward axis to follow the surface
        // while keeping its right axis. IsInit is set even if no road is hit.
        if (!IsInit)
        {
			RaycastHit Hit;
			if(Physics.Raycast(transform.position + Vector3.up*100,Vector3.down,out Hit, float.PositiveInfinity,
			1 << LayerMask.NameToLayer("Road")))
			{
				transform.position = Hit.point + Vector3.up*0.1f;
				transform.forward = Vector3.Cross(transform.right,Hit.normal);
			}
			
			IsInit = true;
        }
		if(gameObject.name.Contains("NPC"))
		{
			Gizmos.DrawIcon(transform.position,"NPC");
		}
		else if(gameObject.name.Contains("_0"))
		{
			Gizmos.DrawIcon(transform.position,"MainCharacter");
		}
		else
		{
			Gizmos.DrawIcon(transform.position,"AI.png",true);
		}
	}
}
