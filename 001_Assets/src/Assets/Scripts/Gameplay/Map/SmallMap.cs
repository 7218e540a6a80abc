/*
 * Keeps a top-down map in step with the race. It listens for the player car and for enemy, rob and
 * boss cars, and spawns a marker object for each. Every frame it copies each car's world x and z
 * onto its marker while the marker keeps its own height. Awake must run first: it finds the child
 * camera, limits it to the SmallMap layer and creates the player marker under the "Texture" child.
 * Start then lifts the root to local y 8000.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmallMapManager_B : Controller
{
    Camera m_Camera;
    GameCarPlayer m_Car;

    GameObject m_CarObject;
    GameObject m_CarParent;
    public GameObject m_CreatCarObject;
    public GameObject m_CreateNPCObject;

    Dictionary<GameObject, GameObject> m_NPC2Object = new Dictionary<GameObject, GameObject>();

    void OnEnable()
    {
        // The first spawn and a later switch of the main car go through the same handler, so a
        // switch only retargets the player marker.
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnHandleCarInit);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnHandleCarInit);
        // Enemy, rob and boss cars share one handler, and each call creates its own marker.
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ENEMY, OnHandleNPCInit);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ROB, OnHandleNPCInit);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, OnHandleNPCInit);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnHandleCarInit);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnHandleCarInit);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ENEMY, OnHandleNPCInit);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ROB, OnHandleNPCInit);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, OnHandleNPCInit);
    }

    private object OnHandleCarInit(object arg)
    {
        // If the argument is not a GameCarPlayer, the cast leaves m_Car null, and
        // MapCarPosOnSmallMap then skips the player marker.
        m_Car = arg as GameCarPlayer;
        // UISmallMap waits for this event before it shows its root, so the map UI appears only
        // once a main car exists.
        SendEvent(GameEvent.SceneEvent.EVENT_SCENE_SMALLMAPWORK, null);
        return null;
    }

    private object OnHandleNPCInit(object arg)
    {
        GameCarAI NPC = arg as GameCarAI;

        // The marker is a clone of the template. It gets the same parent as the player marker,
        // which Awake must already have created, and copies the template's local position, scale
        // and rotation.
        GameObject team = Instantiate(m_CreateNPCObject) as GameObject;
        team.gameObject.SetActive(true);
        team.gameObject.transform.parent = m_CarObject.transform.parent;
        team.gameObject.transform.localPosition = m_CreateNPCObject.transform.localPosition;
        team.gameObject.transform.localScale = m_CreateNPCObject.transform.localScale;
        team.gameObject.transform.localRotation = m_CreateNPCObject.transform.localRotation;

        // Entries are keyed by the car's GameObject, so a repeat init for the same car overwrites
        // the entry with the new marker.
        m_NPC2Object[NPC.gameObject] = team;

        return null;
    }

    /// <summary>
    /// Only x and z are copied, so each marker stays at its own height. For example, a car at (120,
    /// 3, -40) moves a marker at y 5 to (120, 5, -40).
    /// </summary>
    void MapCarPosOnSmallMap()
    {
        if (m_Car != null)
            m_CarObject.transform.position = new Vector3(m_Car.gameObject.transform.position.x, m_CarObject.transform.position.y, m_Car.gameObject.transform.position.z);

        foreach (var data in m_NPC2Object.Keys)
        {
            var value = m_NPC2Object[data];
            value.transform.position = new Vector3(data.transform.position.x, value.transform.position.y, data.transform.position.z);
        }

    }

    //---------------------------------------------------------------------
    //
    //            调用周期顺序
    //          Awake
    //          OnEnable
    //          Start
    //          Update
    //
    //---------------------------------------------------------------------

    void Awake()
    {
        m_Camera = GameObjectTool.FindClosestComponentBranchDown<Camera>(gameObject); // 确保该GameObject存在且有Camera.
        // Shifting 1 by the layer index gives a mask for that one layer, so this camera draws only
        // SmallMap objects. For example, layer 8 gives mask 256.
        m_Camera.cullingMask = 1 << LayerMask.NameToLayer("SmallMap");

        m_CarParent = GameObjectTool.FindClosestGameObjectBranchDown("Texture", gameObject);

        // The player marker is created once, here, so NPC markers can use its parent before any
        // car event arrives.
        m_CarObject = Instantiate(m_CreatCarObject) as GameObject;
        GameObjectTool.AttachToFatherWithRestore(m_CarObject, m_CarParent);
    }

    void Start()
    {
        // Only the height changes; x and z keep their scene values.
        Vector3 pos = transform.localPosition;
        pos.y = 8000;
        transform.localPosition = pos;
    }

    void Update()
    {
        // This runs every frame, so the markers follow the cars continuously.
        MapCarPosOnSmallMap();
    }
}
