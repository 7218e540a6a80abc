/*
 * Editor tool that traces a road loop. Starting here, it steps RayDistance forward at a time,
 * drops a ray onto the road, finds the walls on both sides and records their midpoint as the
 * center path. Each child marker defines a lane at its measured distance from the left wall, and
 * every step adds a point to each lane. Ticking IsInit makes the next gizmo draw rebuild
 * everything.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StructRoadCenterPath
{
	public float RoadCenterDistances;
	public List<Vector3> RoadCenterPath = new List<Vector3>();
	public bool IsRevert;
}

[RequireComponent (typeof(GameSceneCenterPathManager))]
public class PathCenterAutoCreate : MonoBehaviour 
{
	public List<Vector3> CenterPath = new List<Vector3>();
	[HideInInspector]
	public List<StructRoadCenterPath> RoadCenterList = new List<StructRoadCenterPath>();
	public float RayDistance = 20;
	public bool IsInit = false;
	private bool IsError = false;
	
	private void Init()
	{
		CenterPath.Clear();
		
		for(int i = 0;i < RoadCenterList.Count; ++i)
		{
			RoadCenterList[i].RoadCenterPath.Clear();
		}
		
		RoadCenterList.Clear();
		
		InitRoadCenterChild();
		
		InitNextPos(transform.position,transform.forward);
		
		// The first two steps both follow this object's forward axis, so that later steps have a
		// last segment to head along.
		InitNextPos(CenterPath[CenterPath.Count-1],transform.forward);
		
		int Count = 0;
		
		while(true)
		{
			InitNextPos(CenterPath[CenterPath.Count - 1],CenterPath[CenterPath.Count - 1] - CenterPath[CenterPath.Count - 2]);
			Count++;
			if(CenterPath.Count > 50)
			{
				// The loop counts as closed past 50 points once it is back within RayDistance
				// times the square root of 1.5 of the start; with RayDistance 20 that is about
				// 24.5 units. It also stops after 2000 steps or on any missed ray.
				if((CenterPath[CenterPath.Count - 1] - CenterPath[0]).sqrMagnitude < RayDistance*RayDistance*1.5f)
				{
					LogManager.Log("Init Over");
					break;
				}
			}
			
			if(Count > 2000 || IsError)
			{
				break;
			}
		}
	}
	
	private void InitNextPos(Vector3 CurrentPos,Vector3 Forward)
	{
		// The vertical part of Forward is dropped, so each step is horizontal.
		Vector3 NextRayPos = CurrentPos + new Vector3(Forward.x,0,Forward.z).normalized*RayDistance;
		
		RaycastHit Hit;
		Vector3 CenterFloorPos = Vector3.zero;
		if(Physics.Raycast(NextRayPos + Vector3.up*10,-Vector3.up,out Hit, float.PositiveInfinity,
			1 << LayerMask.NameToLayer("Road")))
		{
			CenterFloorPos = Hit.point + Vector3.up*0.3f;
		}
		// A zero vector marks a missed ray. The first miss sets IsError, which ends the loop in
		// Init.
		if(CenterFloorPos.Equals(Vector3.zero))
		{
			IsError = true;
			Debug.LogError("No Next Pos");
			return;
        }
		
		Vector3 LeftPos = Vector3.zero;
		// Cross(Forward, up) points left in Unity's left-handed axes; the negated up in the next
		// cast gives right.
		if(Physics.Raycast(CenterFloorPos,Vector3.Cross(Forward,Vector3.up),out Hit, float.PositiveInfinity,
			1 << LayerMask.NameToLayer("Collider")))
		{
			LeftPos = Hit.point;
		}
		
		if(LeftPos.Equals(Vector3.zero))
		{
			IsError = true;
			Debug.LogError("No Left Pos");
			return;
		}
		
		Vector3 RightPos = Vector3.zero;
		if(Physics.Raycast(CenterFloorPos,Vector3.Cross(Forward,-Vector3.up),out Hit, float.PositiveInfinity,
			1 << LayerMask.NameToLayer("Collider")))
		{
			RightPos = Hit.point;
		}
		
		for(int i = 0; i < RoadCenterList.Count; ++i)
		{
			// Lane points are measured rightward from the left wall.
			RoadCenterList[i].RoadCenterPath.Add(LeftPos + Vector3.Cross(Forward,-Vector3.up).normalized*RoadCenterList[i].RoadCenterDistances);
		}
		
		CenterPath.Add((LeftPos + RightPos)/2);
	}
	
	void OnDrawGizmos()
	{
		if(IsInit)
		{
			IsInit = false;
			IsError = false;
			Init();
		}
		
		if(CenterPath.Count > 0)
		{
            iTween.DrawLine(CenterPath.ToArray());
			
			for(int i = 0;i < RoadCenterList.Count; ++i)
			{
                iTween.DrawLine(RoadCenterList[i].RoadCenterPath.ToArray());
			}
		}
	}
	
	private void InitRoadCenterChild()
	{
		for(int i = 0; i < transform.childCount;++i)
		{
			StructRoadCenterPath TmpStructRoadCenterPath = new StructRoadCenterPath();
			TmpStructRoadCenterPath.RoadCenterDistances = GetDistanceToSaid(transform.GetChild(i));
			TmpStructRoadCenterPath.IsRevert = transform.GetChild(i).GetComponent<PathDirector>().IsRevert;
			LogManager.Log(transform.GetChild(i).name + " " + TmpStructRoadCenterPath.IsRevert+" "+RoadCenterList.Count);
			RoadCenterList.Add(TmpStructRoadCenterPath);
		}
	}
	
	private float GetDistanceToSaid(Transform Target)
	{
		RaycastHit Hit;
		if(Physics.Raycast(Target.position,-Target.right,out Hit, float.PositiveInfinity,
			1 << LayerMask.NameToLayer("Collider")))
		{
			return (Hit.point - Target.position).magnitude;
		}
		
		return 0f;
	}
	
}
