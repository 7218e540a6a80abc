/*
 * Keeps an ordered loop of waypoint transforms. In the Windows editor, the loop is rebuilt from
 * this object's children, and each child gets a PathNode component. GetCloseNode finds the
 * waypoint nearest a transform, and GetNextNode steps forward from a waypoint, wrapping past the
 * end.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathManager : MonoBehaviour
{
	static private PathManager m_Interface;
	
	public List<Transform> path = new List<Transform>();
	public bool IsAddNode = true;

	static public PathManager Singleton()
	{
		return m_Interface;
	}
	void Awake()
	{
		m_Interface = this;
	}
	
	public Transform GetCloseNode(Transform TargetPos)
	{
		// Squared distance, so nodes farther than about 1000 units are never chosen and null is
		// returned.
		float CurrentSqrtMax = 999999;
		Transform MinimumTF = null;
		
		foreach(Transform TF in path)
		{
			float CurrentSqrt = (TF.position - TargetPos.position).sqrMagnitude;
			if(CurrentSqrt < CurrentSqrtMax)
			{
				MinimumTF = TF;
				CurrentSqrtMax = CurrentSqrt;
			}
		}
		return MinimumTF;
	}
	
	public Transform GetNextNode(Transform TargetPos,int NextNodeCount = 1)
	{
		// With 5 nodes, index 3 and a step of 3 give (3+3)%5 = 1.
		return path[(path.IndexOf(TargetPos)+NextNodeCount)%path.Count];
	}
	
	void OnDrawGizmos()
	{
        // Rebuilds when flagged or when the number of children no longer matches the list.
        if (IsAddNode || path.Count != transform.childCount)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                IsAddNode = false;

                path.Clear();
                for (int i = 0; i < transform.childCount; ++i)
                {
                    Transform TmpTrans = transform.GetChild(i);
                    GameObjectTool.GetAddComponent<PathNode>(TmpTrans.gameObject);
                    path.Add(TmpTrans);
                }
            }
        }	
		
        //  Connect the path.
        iTween.DrawPath(path.ToArray());
	}
	
	private Transform GetPathPointWithIndex(int Index)
	{
		// Counts back from the end: with 5 nodes, -1 becomes 4.
		while(Index < 0)
		{
			Index = path.Count + Index;
		}
		return path[Index];
	}
}
