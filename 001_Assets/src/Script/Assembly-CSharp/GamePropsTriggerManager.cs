/*
 * Gathers the child triggers named Trigger_0, Trigger_1 and so on, and keeps one record per object
 * that touches them, noting which triggers it has passed. When a record reports finished, it is
 * reset and a HitTrigger message carrying that object goes to the parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePropsTriggerManager : MonoBehaviour 
{

	[HideInInspector]
	public List<GamePropsTrigger> m_TriggerList = new List<GamePropsTrigger>();
	public List<StructTriggerSaveNode> m_SaveList = new List<StructTriggerSaveNode>();
	void Awake()
	{
		// Indices come from list position, not from the name: if Trigger_1 is absent, Trigger_2
		// gets index 1.
		for(int i = 0; i < transform.childCount; ++i)
		{
			Transform ChildTrans = transform.FindChild("Trigger_"+i);
			if(ChildTrans != null)
			{
				m_TriggerList.Add(ChildTrans.GetComponent<GamePropsTrigger>());
				m_TriggerList[m_TriggerList.Count-1].m_Index = m_TriggerList.Count-1;
			}
		}
	}

	private void HitTrigger(GamePropsTrigger Target)
	{
        StructTriggerSaveNode Node = GetNodeWithGameObject(Target.m_CurrentInfo.gameObject);

        if (Node == null)
        {
            Node = new StructTriggerSaveNode();
            Node.m_Target = Target.m_CurrentInfo.gameObject;
            // Each record is sized to the trigger count so every trigger index has a slot.
            Node.InitDataWithCount(m_TriggerList.Count);

            if (Node.GetIsActiveTrigger(Target.m_Index))
            {
                Node.SetActiveTrigger(Target.m_Index);
            }
            
            m_SaveList.Add(Node);
        }
        else
        {
            if (Node.GetIsActiveTrigger(Target.m_Index))
            {
                Node.SetActiveTrigger(Target.m_Index);
            }
        }

		if(Node.GetIsFinish())
        {
			Node.Reset();
			// DontRequireReceiver keeps the message from raising an error when no parent component
			// handles it.
			transform.parent.SendMessage("HitTrigger",Node.m_Target,SendMessageOptions.DontRequireReceiver);
		}
	}

    private StructTriggerSaveNode GetNodeWithGameObject(GameObject Target)
    {
        for(int i = 0; i < m_SaveList.Count; ++i)
        {
            if(m_SaveList[i].m_Target == Target)
            {
                return m_SaveList[i];
            }
        }
        return null;
    }
}
