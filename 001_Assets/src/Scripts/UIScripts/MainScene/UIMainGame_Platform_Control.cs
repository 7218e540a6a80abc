/*
 * Destroys every GameObject listed in TargetControl at start, then empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMainGame_Platform_Control : MonoBehaviour
{
    public List<GameObject> TargetControl;

    void Start()
    {
        for (int i = 0; i < TargetControl.Count;i++ )
        {
            Destroy(TargetControl[i]);           
        }

        TargetControl.Clear();
    }
}
