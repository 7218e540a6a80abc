/*
 * Positions and turns a lottery dice. Init maps each face 1–6 to local Euler angles and moves the
 * dice near the bottom-right anchor. SetDicePoint then shows a face and plays the animation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 骰子转盘
/// </summary>
public class UILotteryDice : MonoBehaviour {
    uint m_point;
    public GameObject m_objDice;
    Dictionary<uint, Vector3> m_pointDic = new Dictionary<uint, Vector3>();
    public Camera tmpCamera2D;
    public Camera tmpCamera3D;

    public UIAnchor m_rightB_anchor;

    public Animation TargetAni;

    public void Init()
    {
        m_pointDic[1] = new Vector3(0, 90, 0);
        m_pointDic[2] = new Vector3(90, -90, 0);
        m_pointDic[3] = new Vector3(90, 0, 0);
        m_pointDic[4] = new Vector3(-90, 0, 0);
        m_pointDic[5] = new Vector3(180, 0, 0);
        m_pointDic[6] = new Vector3(0, 0, 0);

        tmpCamera2D = NGUITools.FindCameraForLayer(transform.parent.gameObject.layer);

        // The anchor's 2D-camera screen point gets the dice's own depth from the 3D camera, so
        // ScreenToWorldPoint places the dice under the anchor on screen; the local offset then
        // shifts it 100 left, 100 up and to z -130.
        var screenPos2d =
             tmpCamera2D.WorldToScreenPoint(m_rightB_anchor.transform.position);
        screenPos2d.z =
             tmpCamera3D.WorldToScreenPoint(transform.position).z;
        var worldPos = tmpCamera3D.ScreenToWorldPoint(screenPos2d);
        transform.position = new Vector3(worldPos.x, worldPos.y);
        transform.localPosition = new Vector3(transform.localPosition.x - 100, transform.localPosition.y + 100, -130);
    }

    public void SetDicePoint(uint point)
    {
        m_point = point;
        // Only 1–6 are keys, so any other point throws from the dictionary, and Init must run
        // first.
        m_objDice.transform.localEulerAngles = m_pointDic[m_point];
        TargetAni.Play();
    }
}
