/*
 * Base for components that switch a Camera on or off; it looks up a camera from this object when
 * none is assigned and turns it on when the camera-visible event names this GameObject.
 */
using static GameEvent;
using UnityEngine;
public class CameraOptimizeBase : Controller
{
    //Camera ´¦ÀíµÄ¶ÔÏó(±éÀú×ÓÏî)
    public Camera m_OptimizeCamera;

    /// <summary>
    /// Ä¬ÈÏÉèÖÃ false
    /// </summary>
    protected virtual void Awake()
    {
        if (m_OptimizeCamera == null)
        {
            m_OptimizeCamera = GameObjectTool.FindClosestComponentBranchUp<Camera>(gameObject);
            if (m_OptimizeCamera == null)
            {
                Debug.LogError("(Fatal Error)Can't not find m_OptimizeCamera");
            }
        }
    }
    /// <summary>
    /// Repeats the lookup in case Awake did not find a camera.
    /// </summary>
    protected void EnableCamera(bool vEnable)
    {
        if (m_OptimizeCamera == null)
        {
            m_OptimizeCamera = GameObjectTool.FindClosestComponentBranchUp<Camera>(gameObject);
        }
        m_OptimizeCamera.enabled = vEnable;
    }

    protected virtual void OnEnable()
    {
        RegistEvent(FightingEvent.EVENT_FIGHT_CAMERA_VISIBLE, OnHandleCameraVisible);
    }
    protected virtual void OnDisable()
    {
        UnRegistEvent(FightingEvent.EVENT_FIGHT_CAMERA_VISIBLE, OnHandleCameraVisible);
    }

    object OnHandleCameraVisible(object arg)
    {
        // Reference comparison: only an event whose argument is this exact GameObject enables the
        // camera.
        if (arg == gameObject)
        {
            EnableCamera(true);
        }
        return null;
    }
}
