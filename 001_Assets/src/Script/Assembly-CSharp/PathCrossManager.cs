/*
 * Singleton path manager over the base graph. It finds the node nearest a transform by exhaustive
 * search, picks random successors, compares two racers' progress and splits the graph into
 * per-branch node lists. The singleton is set in Awake after the base computes the maximum
 * distance, so Singleton returns null before that.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathCrossManager : PathCrossBase
{
	static private PathCrossManager m_Interface;
	private List<PathNode> m_PathNodeBranchHeaderList = new List<PathNode>();

	static public PathCrossManager Singleton()
	{
		return m_Interface;
	}
	protected override void Awake()
	{
		base.Awake();
		m_Interface = this;
	}

    public PathNode GetCloseNode(Transform TargetTrans)
	{
		if(m_HeadPathNode == null)
		{
			return null;
		}
		PathNode OutPutPathNode =m_HeadPathNode;
        // The head is the starting best guess, replaced by any node closer by squared distance.
        GetCloseNode(m_HeadPathNode, TargetTrans, ref OutPutPathNode);
		return OutPutPathNode;
	}

    public PathNode GetCloseNode(PathNode TargetTrans)
    {
        return GetCloseNode(TargetTrans.transform);
    }

    private  void GetCloseNode(PathNode vPathNode,Transform vTargetTrans,ref PathNode vOutPathNode)
	{
        List<PathNode> NextNodeList = vPathNode.m_NextPathNodeList;
		foreach(PathNode TmpNode in NextNodeList)
		{
			if(TmpNode == null)
				continue;
			if((TmpNode.transform.position - vTargetTrans.position).sqrMagnitude
				< (vOutPathNode.transform.position - vTargetTrans.position).sqrMagnitude)
			{
				vOutPathNode = TmpNode;
			}
			// The check is on the parent: successors of a join node are compared but not walked
			// further.
			if (!vPathNode.m_Join)
			{
				GetCloseNode(TmpNode, vTargetTrans, ref vOutPathNode);
			}
		}
	}
	
	public PathNode GetNextSingleNode(PathNode TargetTrans)
	{
		if(TargetTrans == null)
		{
			return null;
		}
		
		List<PathNode> outPutTrans = TargetTrans.GetNextNodeList();
		
		if(outPutTrans == null || outPutTrans.Count == 0)
		{
			Debug.LogError("outPutTrans.Length == 0");
			return null;
		}
		
		// Each successor is equally likely.
		int index = Random.Range(0,outPutTrans.Count);
		return outPutTrans[index];
	}
	
	public int CompareOrder(Transform vHeader,Transform vTailer)
	{
		PathNode mHeaderNode = GetCloseNode(vHeader).GetComponent<PathNode>();
		PathNode mTailerNode = GetCloseNode(vTailer).GetComponent<PathNode>();
		// A positive result means vHeader is ahead. When the node distances are equal, both
		// transforms are projected along the header's node. Example: distances 30 and 27.5 give 2.
		// The int cast drops fractions, so gaps under 1 return 0.
		if(Mathf.Approximately(mHeaderNode.GetDistance(),mTailerNode.GetDistance()))
		{
			return (int)(mHeaderNode.DistanceAt(vHeader)-mHeaderNode.DistanceAt(vTailer));
		}
		return (int)(mHeaderNode.GetDistance()-mTailerNode.GetDistance());
	}

	public List<List<PathNode>> GetPathNodeBranchList()
	{
		// Branch heads are the root plus each fork successor whose branch differs from the forking
		// node; each head yields one list.
		m_PathNodeBranchHeaderList.Clear();
		m_PathNodeBranchHeaderList.Add(m_HeadPathNode);
		GetPathNodeBranchHeader(m_HeadPathNode);
        var outArray = new List<List<PathNode>>();
		foreach(var header in m_PathNodeBranchHeaderList)
		{
			List<PathNode> branchArray = new List<PathNode>();
			AddPathNodeToJoin(header,ref branchArray);
			outArray.Add(branchArray);
		}
		return outArray;
	}

	private void GetPathNodeBranchHeader(PathNode vPathNode)
	{
        List<PathNode> nextPath = vPathNode.GetNextNodeList();
		if(nextPath.Count > 1)
		{
			foreach(var item in nextPath)
			{
				if(item.m_Branch != vPathNode.m_Branch)
				{
					m_PathNodeBranchHeaderList.Add(item);
				}
			}
		}
		foreach(var item in nextPath)
		{
			if(!item.m_Join)
			{
				GetPathNodeBranchHeader(item);
			}
		}
	}

	private void AddPathNodeToJoin(PathNode vPathNode,ref List<PathNode> vPathNodeList)
	{
		vPathNodeList.Add(vPathNode);
        List<PathNode> childrens = vPathNode.m_NextPathNodeList;
		foreach (var item in childrens)
		{
			// At a join node its first successor closes the list; otherwise only same-branch
			// successors are followed.
			if(vPathNode.m_Join)
			{
				vPathNodeList.Add(item);
				return;
			}
			else if(item.m_Branch == vPathNode.m_Branch)
			{
				AddPathNodeToJoin(item,ref vPathNodeList);
			}
		}
	}

	public float DistanceByLap(int vLap)
	{
		// Example: a maximum distance of 250 over 3 laps gives 750.
		return m_MaxDistance*vLap;
	}
	
}
