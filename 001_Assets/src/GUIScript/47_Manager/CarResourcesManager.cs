/*
 * Pools car models and port objects under this manager so they can be reused instead of loaded
 * again. The Get methods first search the matching free list for an inactive object with the
 * requested name, then reactivate it and take it out of the list. If none matches, they load and
 * instantiate a new one and name it so it can be matched later. Objects come back through
 * SetFreeTarget for cars or SetFreeTargetPos for port objects, which reparent, hide and list them.
 * DeleteAll destroys only what is currently in the free lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarResourcesManager : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake; Singleton returns null before any instance has woken.
    /// </summary>
    private static CarResourcesManager m_Interface;
    /// <summary>
    /// Free lists matched by GameObject name: port objects by mesh ID, car roots by the car ID as
    /// text.
    /// </summary>
    List<GameObject> m_CarPosList = new List<GameObject>();
    List<GameObject> m_CarList    = new List<GameObject>();

    public static CarResourcesManager Singleton()
    {
        return m_Interface;
    }

    void Awake()
    {
        m_Interface = this;
    }

    public GameObject GetCarPortObject(string MeshID, bool IsLocalPath)
    {
        for (int i = 0; i < m_CarPosList.Count; i++)
        {
            if (m_CarPosList[i].name == MeshID)
            {
                GameObject Target = m_CarPosList[i];
                Target.SetActive(true);
                m_CarPosList.RemoveAt(i);
                return Target;
            }
        }

        // Renamed to MeshID so that, once it is freed, the search above can find it.
        GameObject Target1 = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameSceneObj(MeshID, IsLocalPath)) as GameObject;
        OtherTool.FixTransformParent(transform, Target1.transform);
        Target1.name = MeshID;
        return Target1;
    }

    /// <summary>
    /// A reused car keeps the mesh picked when it was first built, because the pool matches on
    /// CarID only and ignores MeshID and TargetCarConfig.
    /// </summary>
    public GameObject GetCarObject(uint CarID, string[] MeshID, string[] MeshLowID, CarConfigInfo TargetCarConfig, bool IsLocalPath)
    {
        for (int i = 0; i < m_CarList.Count; i++)
        {
            if (m_CarList[i].name == CarID.ToString())
            {
                GameObject Target = m_CarList[i];
                Target.SetActive(true);
                m_CarList.RemoveAt(i);
                return Target;
            }
        }

        GameObject RootTarget   = new GameObject();
        RootTarget.name         = CarID.ToString();
        OtherTool.FixTransformParent(transform, RootTarget.transform);

        // Random.Range with ints excludes the upper bound, so any entry of MeshID can be picked;
        // MeshID must not be empty.
        GameObject Target1            = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameCarObj(MeshID[Random.Range(0, MeshID.Length)], IsLocalPath)) as GameObject;
        OtherTool.FixTransformParent(RootTarget.transform, Target1.transform);
        Target1.name                  = "High";
        Target1.transform.localPosition = new Vector3(0, 0, 0.01f);
        Target1.transform.localEulerAngles = new Vector3(142, -90, -90);
        Target1.transform.localScale       = new Vector3(0.3125f, 0.3125f, 0.3125f);

        OtherTool.GetChildWithName("No2Effect", Target1.transform).gameObject.SetActive(false);
        OtherTool.GetChildWithName("Props_Alarm", Target1.transform).gameObject.SetActive(false);

        // Headlight mount points. Each child whose name contains "_0" gets Car_FLight[0], and
        // every other child gets Car_FLight[1], so children "L_0" and "R_1" get one of each.
        Transform Pos = OtherTool.GetChildWithName("LightEffectPos", Target1.transform);

        if (Pos != null)
        {
            for (int i = 0; i < Pos.childCount; i++)
            {
                GameObject Lights;

                if (Pos.GetChild(i).name.Contains("_0"))
                {
                    Lights = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameEffectObj(TargetCarConfig.Car_FLight[0])) as GameObject;
                }
                else
                {
                    Lights = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameEffectObj(TargetCarConfig.Car_FLight[1])) as GameObject;
                }
                // A zeroed local transform puts the effect exactly on its mount point.
                Lights.transform.parent     = Pos.GetChild(i);
                Lights.transform.localPosition = Vector3.zero;
                Lights.transform.localEulerAngles = Vector3.zero;
                Lights.transform.localScale       = Vector3.one;
            }
        }

        // Back lights follow the same "_0" rule, but with two fixed effect names.
        Pos = OtherTool.GetChildWithName("LightBackPos", Target1.transform);
        if (Pos != null)
        {
            for (int i = 0; i < Pos.childCount; i++)
            {
                GameObject Lights;

                if (Pos.GetChild(i).name.Contains("_0"))
                {
                    Lights = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameEffectObj("Scene_BackLight_0")) as GameObject;
                }
                else
                {
                    Lights = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameEffectObj("Scene_BackLight_1")) as GameObject;
                }
                Lights.transform.parent = Pos.GetChild(i);
                Lights.transform.localPosition = Vector3.zero;
                Lights.transform.localEulerAngles = Vector3.zero;
                Lights.transform.localScale = Vector3.one;
            }
        }
        
        // The root is returned, not the High model; it must come back through SetFreeTarget so its
        // CarID name is what the pool matches.
        return RootTarget;
    }

    /// <summary>
    /// Objects currently handed out are not tracked here, so they survive this call.
    /// </summary>
    public void DeleteAll()
    {
        for (int i = 0; i < m_CarList.Count; i++)
        {
            Destroy(m_CarList[i]);
        }


        for (int i = 0; i < m_CarPosList.Count; i++)
        {
            Destroy(m_CarPosList[i]);
        }

        m_CarList.Clear();
        m_CarPosList.Clear();
    }

    public void SetFreeTarget(GameObject Target)
    {
        Target.transform.parent = transform;
        Target.SetActive(false);
        m_CarList.Add(Target);
    }

    public void SetFreeTargetPos(GameObject Target)
    {
        Target.transform.parent = transform;
        Target.SetActive(false);
        m_CarPosList.Add(Target);
    }
}
