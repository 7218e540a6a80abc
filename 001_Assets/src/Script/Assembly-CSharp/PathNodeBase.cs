/*
 * Holds the data a path graph node needs, such as its branch number, successors, join flag,
 * distance and father. AddNextPathNode keeps successors unique, and AttachToRoad snaps a node onto
 * the road surface below it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 路径节点基类：分支号、后续节点、是否汇合点、到起点的距离与父节点。
/// </summary>
public class PathNodeBase : MonoBehaviour
{
	public int m_Branch;
	public List<PathNode> m_NextPathNodeList = new List<PathNode>();
	//汇合点：后续节点属于已经编号的分支
	public bool m_Join;
	public float m_Distance;
	[HideInInspector]
	public PathNode m_father;

	public int NextPathNodeNum
	{
		get { return m_NextPathNodeList.Count; }
	}

	public void AddNextPathNode(PathNode vPathNode)
	{
		// Each successor is kept once, so NextPathNodeNum counts distinct nodes.
		if (!m_NextPathNodeList.Contains(vPathNode))
		{
			m_NextPathNodeList.Add(vPathNode);
		}
	}

	/// <summary>
	/// 把节点放到正下方的路面上
	/// </summary>
	public static void AttachToRoad(GameObject vTarget)
	{
		RaycastHit Hit;
		// Casts down 100 units from 50 above, so road up to 50 below is found. Only the "Road"
		// layer is hit, and on a miss the position is unchanged.
		if (Physics.Raycast(vTarget.transform.position + Vector3.up * 50f, -Vector3.up, out Hit, 100f, 1 << LayerMask.NameToLayer("Road")))
		{
			vTarget.transform.position = Hit.point;
		}
	}
}
