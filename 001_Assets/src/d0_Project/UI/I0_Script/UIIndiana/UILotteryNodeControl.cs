/*
 * Collects child nodes named Node_1, Node_2 and so on under m_nodes into a path, caches their
 * local positions and fills each node with lottery config. Awake sets the static instance, then
 * collects, caches and shows data in that order, because InitPath and ShowNodeData both read
 * m_pathNodes. Callers move along the path either by percentage, through iTween's PointOnPath over
 * the cached positions, or by stepping along each node's m_next link, which BuildPath sets from
 * the editor context menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 节点管理器
/// </summary>
public class UILotteryNodeControl : MonoBehaviour 
{
	public static UILotteryNodeControl m_instance;

	public bool m_debug = false;

	public GameObject m_nodes;
	public List<UILotteryNode> m_pathNodes = new List<UILotteryNode>(); //构建路径的UILotteryNode

	void Start()
	{
	}
	
	void Awake()
	{
		m_instance = this;
		SaveNode();
		InitPath();
		ShowNodeData();
	}
	
	/// <summary>
	/// 显示节点数据
	/// </summary>
	public void ShowNodeData()
	{
		// m_Index walks config entries apart from i, and an entry is used only when its PathID
		// equals the node's 1-based position; for example, entries with PathID 2 and 5 fill nodes
		// 2 and 5, and every other node gets null.
		int m_Index = 0;
		for(int i = 0; i < m_pathNodes.Count; i++)
		{
			UILotteryNode node = m_pathNodes[i];
			if(node != null)
			{
				LotteryConfigInfo info = DataConfigLottery.Singleton().GetConfigByIndex(m_Index);
				if(info != null && info.PathID == i + 1)
				{
					node.ShowInfo(info);
					m_Index++;
				}
				else
				{
					node.ShowInfo(null);
				}
			}
		}
	}

	/// <summary>
	/// 构建节点之间的关系
	/// </summary>
	[ContextMenu("BuildPath")]
	private void BuildPath ()
	{
		// Nodes are linked in the order of this array, and each is renamed Node_(i+1) so SaveNode
		// can find it by name.
		GameObject[]	paths = GameObject.FindGameObjectsWithTag("pathnode");
		UILotteryNode lastPath = null;
		
		for (int i = 0; i < paths.Length; ++i)
		{
			UILotteryNode	path = paths[i].GetComponent<UILotteryNode>();
			
			if (lastPath == null)
			{
				lastPath = path;
			}
			else
			{
				path.m_parent = lastPath;
				lastPath.m_next = path;
				
				lastPath = path;
			}
			
			path.m_index = i;
			path.name = "Node_" + (i + 1);
		}
	}
	
	/// <summary>
	/// 保存收集所有UILotteryNode
	/// </summary>
	private void SaveNode()
	{
		int Count = m_nodes.transform.childCount;
		// Names are 1-based, so a child count of N looks up Node_1 through Node_N, and every child
		// is expected to carry one of those names.
		for(int i = 1; i <= Count; i++)
		{
			Transform t = m_nodes.transform.FindChild("Node_" + i);
			UILotteryNode node = m_nodes.transform.FindChild("Node_" + i).GetComponent<UILotteryNode>();
			if(node != null)
			{
				m_pathNodes.Add(node);
			}
		}
	}

	List<Vector3> cacheList = new List<Vector3>();
	/// <summary>
	/// Inits the path.
	/// </summary>
	private void InitPath()
	{
		for(int i = 0; i < m_pathNodes.Count; i++)
		{
			cacheList.Add(m_pathNodes[i].transform.localPosition);
		}
	}
	
	/// <summary>
	/// 根据滑动百分比获得目标位置
	/// </summary>
	/// <returns>The next position.</returns>
	/// <param name="Percent">Percent.</param>
	public Vector3 GetNextPos(float Percent)
	{
		return iTween.PointOnPath(cacheList.ToArray(), Percent);
	}

	/// <summary>
	/// 给相关路径添加光效
	/// </summary>
	public void SetEffLight(UILotteryNode startNode, int setp)
	{
		if(startNode == null)
		{
			return;
		}

		UILotteryNode temp = startNode;
		// Lights the setp nodes after startNode, not startNode itself, and stops early at the end
		// of the chain.
		for(int i = 0; i < setp; i++)
		{
			temp = temp.m_next;
			if(temp == null)
			{
				break;
			}
			temp.ShowEff(true);
		}
	}

	/// <summary>
	/// 获得达到对应数量后的Node
	/// </summary>
	/// <returns>The step node.</returns>
	/// <param name="CurrentNode">Current node.</param>
	/// <param name="Step">Step.</param>
	public UILotteryNode GetNextNode(UILotteryNode CurrentNode, int Step)
	{
		// Recurses along m_next; for example, Step 3 from node 5 returns node 8, and a walk past
		// the last node returns the last node.
		if(Step == 0)
		{
			return CurrentNode;
		}
		if(CurrentNode.m_next == null)
		{
			return CurrentNode;
		}
		return GetNextNode(CurrentNode.m_next, Step - 1);
	}

	/// <summary>
	/// 获得节点总个数
	/// </summary>
	/// <returns>The node count.</returns>
	public int GetNodeCount()
	{
		// Returns the last valid index rather than the count; 20 nodes give 19.
		return cacheList.Count - 1;
	}


	/// <summary>
	/// 通过索引获得节点
	/// </summary>
	/// <returns>The node by index.</returns>
	/// <param name="index">Index.</param>
	public UILotteryNode GetNodeByIndex(uint index)
	{
		return m_pathNodes[(int)index];
	}
}
