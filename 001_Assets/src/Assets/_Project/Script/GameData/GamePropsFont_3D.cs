/*
 * Builds a 3D number from per-digit prefabs. GetNumberArray splits the value into digits, and
 * InitWithNumber adds one child per digit along negative x from the first child, then recentres
 * the whole object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
 
public class GamePropsFont_3D : MonoBehaviour {
    public GameObject[] mNumPrefabList;
    private Transform InitNode;
    public float NumberSpace;
    
    public void InitWithNumber(int Number) {
        InitNode = this.transform.GetChild(0);
        float LastX = 0;
        int[] array = GetNumberArray(Number);
        for (int i = 0; i < array.Length; i++) {
            GameObject obj = Instantiate(mNumPrefabList[array[i]]) as GameObject;
            OtherTool.FixTransformParent(this.transform, obj.transform);
            // Digit i sits (i+1) spacings left of InitNode. For 305 with spacing 1 and InitNode at
            // x 0, the digits 3, 0, 5 land at -1, -2, -3.
            obj.transform.localPosition = InitNode.localPosition - Vector3.right * (i + 1) * NumberSpace;
            LastX = obj.transform.localPosition.x;
        }
        if (mNumPrefabList.Length > 10) {
            GameObject obj = Instantiate(mNumPrefabList[10]) as GameObject;
            OtherTool.FixTransformParent(this.transform, obj.transform);
            obj.transform.localPosition = InitNode.localPosition - Vector3.right * (array.Length + 1) * NumberSpace;
            LastX = obj.transform.localPosition.x;
        }
        // Centres the row between InitNode and the last placed object; in the example, with the
        // extra prefab at -4, x becomes -2.
        transform.localPosition = new Vector3((LastX + InitNode.localPosition.x) / 2, transform.localPosition.y, 0);
    }

    private int[] GetNumberArray(int Number) {
        List<int> NumberArraryList = new List<int>();
        // Zero or negative input skips the loop and yields an empty array, so no digits are
        // placed.
        while (Number > 0) {
            NumberArraryList.Add(Number % 10);
            Number /= 10;
        }
        //要反序输出
        NumberArraryList.Reverse();
        return NumberArraryList.ToArray();
    }
}
