using UnityEngine;

public class PathCrossCollider : MonoBehaviour
{
	public PathNode m_NextPathNode;
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
