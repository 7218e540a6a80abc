/*
 * Hides the map UI root in Awake and shows it when the small-map-work event arrives. That event is
 * sent when the main car is initialised or switched.
 */
using UnityEngine;

public class UISmallMap : Controller
{
    public GameObject m_Root;
    void Awake()
    {
        m_Root.SetActive(false);
    }

	void Start () 
	{
	    
	}

    void OnEnable()
    {
        RegistEvent(GameEvent.SceneEvent.EVENT_SCENE_SMALLMAPWORK, OnHandleSmallMapWork);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.SceneEvent.EVENT_SCENE_SMALLMAPWORK, OnHandleSmallMapWork);
    }

    private object OnHandleSmallMapWork(object arg)
    {
        m_Root.SetActive(true);

        return null;
    }

}
