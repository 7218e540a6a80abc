/*
 * Walks the path-node graph rooted at m_HeadPathNode through each node's successor list, stopping
 * after nodes flagged m_Join. Separate recursive passes name nodes by branch and link parents,
 * assign cumulative distances, snap nodes to the road and find the largest distance. The naming
 * passes share the m_Index counter. Awake runs the max-distance pass, which also snaps each
 * visited node to the road.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[ExecuteInEditMode]
public class PathCrossBase : MonoBehaviour
{
	public PathNode m_HeadPathNode;
	public bool IsAddNode = true;
	public bool IsAssignDistance = false;
	public bool IsRestYPos = false;
	
	public int m_Index = 1;
	private PathNode m_LastPathNode;
	private float m_TempDistance;
	protected float m_MaxDistance;
	private void AddPathNode(PathNode vPathNode, int vBranch)
	{
		PathNode CurrentNode = vPathNode;
		List<PathNode> NextPathNodeList = CurrentNode.m_NextPathNodeList;
		for(int i = 0; i < NextPathNodeList.Count; ++i)
		{
			PathNode TmpPathNode = NextPathNodeList[i];
			// A join node's successors only get it as their father; naming and recursion stop
			// there.
			if(CurrentNode.m_Join)
			{
				TmpPathNode.m_father = CurrentNode;
				continue;
			}
			// A successor placed under the current node's transform opens a branch one higher; the
			// others continue the current branch.
			if(TmpPathNode.transform.IsChildOf(CurrentNode.transform))
			{
				TmpPathNode.m_Branch = vBranch+1;
			}
			else
			{
				TmpPathNode.m_Branch = vBranch;
			}
			// Example: branch 2 under a father named 1_Node3, with m_Index at 7, gives
			// 2_Node3_Node7.
			TmpPathNode.name = NameByBranchAndIndex(TmpPathNode.m_Branch,CurrentNode,m_Index++);
			
			TmpPathNode.m_father = CurrentNode;
			if(!CurrentNode.m_Join)
			{
				AddPathNode(TmpPathNode,TmpPathNode.m_Branch);
			}
		}
	}
	private void AppendPathNode (PathNode vPathNode)
	{
		Transform EndTrans = vPathNode.transform;
		int Index = 0;
		Transform FatherTrans = EndTrans.parent;
		for(int i = 0; i < FatherTrans.childCount; ++i)
		{
			if(EndTrans == FatherTrans.GetChild(i))
			{
				Index = i;
			}
		}
		// Links only when this node is the second-to-last sibling, to the last sibling; any other
		// position is logged and skipped.
		if(Index != FatherTrans.childCount-2)
		{
			LogManager.Log("currentIdx:"+Index+" faterCount:"+FatherTrans.childCount);
			return;
		}
		Index += 1;
		PathNode TmpPathNode = FatherTrans.GetChild(Index).GetComponent<PathNode>();
		vPathNode.AddNextPathNode(TmpPathNode);
		LogManager.Log("Progress:"+m_Index);
		TmpPathNode.name = NameByBranchAndIndex(vPathNode.m_Branch,vPathNode,m_Index++);
		TmpPathNode.m_father = vPathNode;
	}
	
	private void AssignDistance(PathNode vPathNode)
	{
		List<PathNode> NextPathNodeList = vPathNode.m_NextPathNodeList;
		foreach(PathNode TmpPathNode in NextPathNodeList)
		{
			// Example: a parent at 10 and a child 71 units away gives 10 + 71/3.55 = 30. A node
			// reached by several routes keeps the last value written.
			TmpPathNode.SetDistance(vPathNode.GetDistance() +
				Vector3.Distance(vPathNode.transform.position,TmpPathNode.transform.position)/3.55f);
			if(!TmpPathNode.m_Join)
			{
				AssignDistance(TmpPathNode);
			}
		}
	}
	/// <summary>
	/// Join nodes are never entered, so they are not snapped.
	/// </summary>
	private void RestYPos(PathNode vPathNode)
	{
		List<PathNode> NextPathNodeList = vPathNode.m_NextPathNodeList;
		PathNodeBase.AttachToRoad(vPathNode.gameObject);
		foreach(PathNode TmpPathNode in NextPathNodeList)
		{
            if (!TmpPathNode.m_Join)
            {
                RestYPos(TmpPathNode);
            }
		}
	}
	
    private void FindMaxDistance(PathNode vPathNode)
    {
		List<PathNode> NextPathNodeList = vPathNode.m_NextPathNodeList;
		PathNodeBase.AttachToRoad(vPathNode.gameObject);
		foreach(PathNode TmpPathNode in NextPathNodeList)
		{
			// Every reachable successor is compared, join nodes included; the head's own distance
			// is not.
			if(m_MaxDistance < TmpPathNode.m_Distance)
			{
				m_MaxDistance = TmpPathNode.m_Distance;
			}
			
            if (!TmpPathNode.m_Join && TmpPathNode.NextPathNodeNum > 0)
            {
                FindMaxDistance(TmpPathNode);
            }
		}
	}
	
	void Rest()
	{
		m_Index = 1;
	}
	
	private string PostfixNameByNode(PathNode vPathNode)
	{
		string CurrentName = vPathNode.name;
		string[] TmpNameArray = Regex.Split(CurrentName,"_");
		if(TmpNameArray.Length == 0 || TmpNameArray.Length==1)
			return CurrentName;
		return TmpNameArray[TmpNameArray.Length - 1];
	}
	private string NameByBranchAndIndex(int vBranch,PathNode vFatherNode,int vIndex)
	{
		return string.Empty+vBranch+"_"+PostfixNameByNode(vFatherNode)+"_Node"+vIndex;
	}
	protected virtual void Awake()
	{
		FindMaxDistance(m_HeadPathNode);
	}
}
