/*
 * Path graph node exposing the inherited distance and successor list, with helpers to step forward
 * along its own branch and to measure a transform's progress past it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathNode : PathNodeBase
{
	public float GetDistance()
	{
		return m_Distance;
	}
	public void SetDistance(float vDistance)
	{
		m_Distance = vDistance;
	}
	public List<PathNode> GetNextNodeList()
	{
		return m_NextPathNodeList;
	}
	public bool IsChild(PathNode vChild)
	{
        return m_NextPathNodeList.Contains(vChild);
	}
	public bool IsGrandChild(PathNode vGrandchild)
	{
		List<PathNode> vParentNodeList = m_NextPathNodeList;
		foreach(PathNode item in vParentNodeList)
		{
			if(item.IsChild(vGrandchild))
			{
				return true;
			}
		}
		return false;
	}
	public PathNode GetNextNodeOffset(int vIndex)
	{
		return GetNextNode(this,vIndex);
	}
	private PathNode GetNextNode(PathNode vPathNode,int vIndex)
	{
		List<PathNode> vChildNodeList = vPathNode.GetNextNodeList();
		// At a fork only the successor on the same branch is taken; if none matches, the result is
		// null.
		bool isJoinNodeList = vChildNodeList.Count>1;
		// vIndex counts steps: 1 returns the successor, and 2 recurses once to return the
		// successor's successor.
		--vIndex;
		foreach(PathNode item in vChildNodeList)
		{
			PathNode vResultNode = null;
			if(isJoinNodeList)
			{
				if(item.m_Branch == vPathNode.m_Branch)
				{
					vResultNode = item;
				}
				else
				{
					continue;
				}
			}
			else
			{
				vResultNode = item;
			}
			if(vIndex==0)
			{
				return vResultNode;
			}
			return GetNextNode(item,vIndex);
		}
		return null;
	}
	public Vector3 NormalDirection()
	{
		// Direction is taken toward the first successor only.
		PathNode furtherNode = m_NextPathNodeList[0];
		return (furtherNode.transform.position - transform.position).normalized;
	}
	public float DistanceAt(Transform vTran)
	{
		Vector3 vMainDirection = NormalDirection();
		Vector3 vTranLok = vTran.position - transform.position;
		// Example: a node at 30 with the transform 4 units ahead along that direction gives 34.
		return m_Distance + Vector3.Dot(vTranLok,vMainDirection);
	}

}
