/*
 * On each entry, stores the collider in m_CurrentInfo and sends this component to the parent's
 * HitTrigger, so the receiver can read the collider from it.
 */
using UnityEngine;

/// <summary>
/// 道具触发器：挂在道具或触发器管理器的子节点上，有物体进入时把自己交给父节点的 HitTrigger。
/// </summary>
public class GamePropsTrigger : MonoBehaviour
{
    [HideInInspector]
    public int m_Index;
    //最近一次进入触发器的碰撞体
    [HideInInspector]
    public Collider m_CurrentInfo;

    void OnTriggerEnter(Collider Info)
    {
        m_CurrentInfo = Info;
        // Needs a parent; a parent without HitTrigger raises no error.
        transform.parent.SendMessage("HitTrigger", this, SendMessageOptions.DontRequireReceiver);
    }
}
