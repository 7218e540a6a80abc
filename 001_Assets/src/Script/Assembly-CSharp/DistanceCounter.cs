/*
 * Reports how far the car has travelled along the path network. It takes the nearest path node's
 * stored distance and adds the car's position projected onto the segment toward the next node,
 * scaled by the same 3.55 divisor used when node distances are assigned. The last result is cached
 * so that a negative reading can be replaced.
 */
using UnityEngine;

[RequireComponent (typeof(GameCarPathNode))]
public class DistanceCounter : Controller {
	public GameCarPathNode m_GameCar;
	private float m_Distance = 0;
	
	private bool test = false;
	
	public PathNode m_CloseNode
	{
		get
		{
			PathNode m_ClosePathNode = m_GameCar.GetClosePathNode();
			if(m_ClosePathNode == null)
			{
				return null;
			}
			return m_ClosePathNode;
		}
	}
	
	public void RestDistance()
	{
		m_Distance = 0;
	}
	
	public float GetDistance()
	{
		PathNode vCloseNode = m_CloseNode;
		if(vCloseNode == null)
		{
			return 0;
		}
		
		float vDistance = vCloseNode.GetDistance();
		PathNode vNextNode = m_GameCar.GetNextPathNode();
		if(vCloseNode != null && vNextNode != null)
		{
			// Example: a close node at 10 with the car 7.1 units ahead along the segment gives 10
			// + 7.1/3.55 = 12.
			vDistance += DistanceFromCloseNode(vCloseNode,vNextNode)/3.55f;
			// A negative reading with no earlier value clamps to 0. Otherwise it extrapolates from
			// the cached value by speed/3.6 times the frame time.
			if(vDistance < 0)
			{
				if(Mathf.Approximately(m_Distance,0))
				{
					vDistance = 0;
				}
				else
				{
					vDistance = m_Distance + m_GameCar.mCurrenMoveSpeed/3.6f*Time.deltaTime;
				}
			}
		}
		
		m_Distance = vDistance;
		
		return vDistance;
	}
	
	private float DistanceFromCloseNode(PathNode vCloseNode,PathNode vNextNode)
	{
		Vector3 dir = vNextNode.transform.position - vCloseNode.transform.position;
		Vector3 playerPos = transform.position - vCloseNode.transform.position;
		
		return Vector3.Dot(playerPos,dir.normalized);
	}
	
	void Awake()
	{
		m_GameCar = GetComponent<GameCarPathNode>();
		if(m_GameCar == null)
		{
			Debug.LogError("m_GameCar == null");
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
