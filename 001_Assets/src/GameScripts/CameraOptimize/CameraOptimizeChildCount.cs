/*
 * Keeps a camera on only while this object has at least one child active in the hierarchy. The
 * camera starts off and is rechecked whenever the child-count event names this GameObject.
 */
using static GameEvent;
using UnityEngine;
public class CameraOptimizeChildCount : CameraOptimizeBase
{
    private bool m_OwnVisible = false;

    //--> Unity Callback Method Section Start
    protected override void Awake()
    {
        base.Awake();
        EnableCamera(false);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(FightingEvent.EVENT_FIGHT_CHILDCOUNT_CHANGE, OnHandleChildCountChange);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(FightingEvent.EVENT_FIGHT_CHILDCOUNT_CHANGE, OnHandleChildCountChange);
    }
    //<-- Unity Callback Method Section End

    object OnHandleChildCountChange(object arg)
    {
        if (arg == gameObject)
        {
            // True when there are any children at all; with none, the camera is turned off.
            bool ownCountChanged = transform.childCount != 0;
            if (ownCountChanged)
            {
                m_OwnVisible = false;
                // Stops at the first active child, so m_OwnVisible ends true if any child is
                // active and false otherwise.
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform childTransform = transform.GetChild(i);
                    m_OwnVisible = childTransform.gameObject.activeInHierarchy;
                    if (m_OwnVisible)
                    {
                        break;
                    }
                }
                EnableCamera(m_OwnVisible);
            }
            else
            {
                EnableCamera(false);
            }
        }
        return null;
    }
}
