/*
 * Pools girl prefab instances under this manager, matched by GameObject name against the prefab
 * name. GetGirlObject reuses an inactive pooled instance or instantiates a new one. DestroyGirl
 * either returns an object to the pool or destroys it. DeleteAllGirl clears the pool and every
 * child of the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GirlResourcesManager : MonoBehaviour
{
    private static GirlResourcesManager m_Interface;
    List<GameObject>                    m_GirlList      = new List<GameObject>();

    public static GirlResourcesManager Singleton()
    {
        return m_Interface;
    }

    void Awake()
    {
        m_Interface = this;
    }

    public GameObject GetGirlObject(string Prefab)
    {
        for (int i = 0; i < m_GirlList.Count; i++)
        {
            if (m_GirlList[i].name == Prefab)
            {
                GameObject Target = m_GirlList[i];
                Target.SetActive(true);
                m_GirlList.RemoveAt(i);
                return Target;
            }
        }

        GameObject Target1 = Instantiate((GameObject)ResourcesManager.Singleton().LoadGameEffectObj(Prefab)) as GameObject;
        Target1.name       = Prefab;
        OtherTool.FixTransformParent(transform, Target1.transform);
        return Target1;
    }

    /// <summary>
    /// Keeps only pooled objects named Prefab. The others leave the list without being destroyed,
    /// so they stay as hidden children until DeleteAllGirl removes them.
    /// </summary>
    public void ClearGirl(string Prefab)
    {
        List<GameObject> Target = new List<GameObject>();
        for (int i = 0; i < m_GirlList.Count; i++)
        {
            if (m_GirlList[i].name != Prefab)
            {
                Target.Add(m_GirlList[i]);
            }
        }

        for (int i = 0; i < Target.Count; i++)
        {
            m_GirlList.Remove(Target[i]);
        }
        Target.Clear();
    }

    public void DeleteAllGirl()
    {
        for (int i = m_GirlList.Count - 1; i >= 0; i--)
        {
            DestroyGirl(m_GirlList[i], true);
        }

        // Destroy is deferred to the end of the frame, so child indices stay stable while this
        // loop runs. The loop also removes any other child still under the manager.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        m_GirlList.Clear();
    }

    public void DestroyGirl(GameObject Target,bool IsDestroy =false)
    {
        // Touching an object that was already destroyed, such as reading its name, throws; the
        // catch logs this instead of letting it escape.
        try
        {
            if (IsDestroy)
            {
                Destroy(Target);
                Target = null;
            }
            else
            {
                LogManager.Log(IsDestroy + "Destroy E" + Target.name);
                Target.transform.parent = transform;
                Target.SetActive(false);
                m_GirlList.Add(Target);
            }
        }
        catch (Exception E)
        {
            LogManager.Log("you are trying to Destroy already destroy target!!" + E);
        }
        

       
    }
}
