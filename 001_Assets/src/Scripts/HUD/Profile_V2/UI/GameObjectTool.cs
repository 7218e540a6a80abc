using System.Collections.Generic;
using UnityEngine;

// GameObject helpers: attaching a child under a father without changing its local placement, and
// finding the closest component or object up or down the hierarchy.
public static class GameObjectTool
{
    // Puts vChild under vFather and restores the local position, rotation and scale it had (as in its prefab).
    public static void AttachToFatherWithRestore(this GameObject vChild, GameObject vFather)
    {
        Transform tTrans = vChild.transform;
        Vector3 tPosition = tTrans.localPosition;
        Quaternion tRotation = tTrans.localRotation;
        Vector3 tScale = tTrans.localScale;
        tTrans.parent = vFather.transform;
        tTrans.localPosition = tPosition;
        tTrans.localRotation = tRotation;
        tTrans.localScale = tScale;
    }

    public static T GetAddComponent<T>(GameObject vObj) where T : Component
    {
        T tComponent = vObj.GetComponent<T>();
        if (tComponent == null)
            tComponent = vObj.AddComponent<T>();
        return tComponent;
    }

    // The component on the object itself or on the nearest of its fathers.
    public static T FindClosestComponentBranchUp<T>(GameObject vObj) where T : Component
    {
        for (Transform tTrans = vObj.transform; tTrans != null; tTrans = tTrans.parent)
        {
            T tComponent = tTrans.GetComponent<T>();
            if (tComponent != null)
                return tComponent;
        }
        return null;
    }

    // The component on the object itself or on the nearest of its children, level by level.
    public static T FindClosestComponentBranchDown<T>(GameObject vObj) where T : Component
    {
        Queue<Transform> tQueue = new Queue<Transform>();
        tQueue.Enqueue(vObj.transform);
        while (tQueue.Count > 0)
        {
            Transform tTrans = tQueue.Dequeue();
            T tComponent = tTrans.GetComponent<T>();
            if (tComponent != null)
                return tComponent;
            for (int i = 0; i < tTrans.childCount; i++)
                tQueue.Enqueue(tTrans.GetChild(i));
        }
        return null;
    }

    // The nearest object named vName among the object and its children, level by level.
    public static GameObject FindClosestGameObjectBranchDown(string vName, GameObject vObj)
    {
        Queue<Transform> tQueue = new Queue<Transform>();
        tQueue.Enqueue(vObj.transform);
        while (tQueue.Count > 0)
        {
            Transform tTrans = tQueue.Dequeue();
            if (tTrans.name == vName)
                return tTrans.gameObject;
            for (int i = 0; i < tTrans.childCount; i++)
                tQueue.Enqueue(tTrans.GetChild(i));
        }
        return null;
    }
}
