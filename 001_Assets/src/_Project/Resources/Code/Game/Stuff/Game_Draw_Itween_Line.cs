/*
 * Draws an iTween path gizmo through children named DrawString followed by 0, 1, 2 and so on.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game_Draw_Itween_Line : MonoBehaviour
{
    public string DrawString;

    List<Transform> tmpList = new List<Transform>();

    void Init()
    {
        for (int i = 0; i < 99; i++)
        {
            // Stops at the first missing index, so if 2 is missing the path ends at 1; at most 99
            // children are used.
            Transform tmp_JumpPos = transform.FindChild(DrawString + i);
            if (tmp_JumpPos == null)
            {
                break;
            }
            tmpList.Add(tmp_JumpPos);
        }
    }

    void OnDrawGizmos()
    {
        // Rebuilt on every gizmo draw, so added or renamed children show at once.
        tmpList.Clear();
        if (tmpList.Count <= 0)
        {
            Init();
        }
        if (tmpList.Count <= 0)
        {
            return;
        }
        iTween.DrawPath(tmpList.ToArray());
    }
}
