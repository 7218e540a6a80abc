/*
 * Keeps the car on the road surface each frame, before the base update runs. A ray cast along the
 * car's down axis against the Road layer sets its height, its flying flag and the terrain normal.
 * When nothing is hit, the closest path node's height is used instead.
 */
using UnityEngine;

public class GameCarTerrain : GameCarPathNode
{
    //检测飞行状态的射线距离
    public float CheckFlyDistance = 0.8f;
    //地面高度校正系数
    protected int FixHeightFactor = 1;
    //空中到地面升降系数
    protected int FixOutPosFactor = 3;
    //用于射线的位置
    public Transform RaycastInFlyPos;
    protected int FixHeightFrame = 0;

    RaycastHit hit = new RaycastHit();

    public Vector3 LastPos = Vector3.zero;
    private GameObject LastObj = null;
   
    /*-----------------------Function-----------------------*/

    #region UnityFunction
    protected override void Update()
    {
        FixCarHeight();

        base.Update();
    }

    //矫正汽车Y轴高度
    protected virtual void FixCarHeight()
    {
        // The ray starts 15 units above RaycastInFlyPos and runs 25 units, so it finds road up to
        // 10 units below that point.
        if (Physics.Raycast(RaycastInFlyPos.position + Vector3.up * 15.0f, -transform.up, out hit, 25, 1 << LayerMask.NameToLayer("Road")))
        {
            
            // Road that is above the car, or less than 0.215 below it, snaps the car to 1 cm over
            // the hit point. A larger gap marks the car as flying and eases it down by
            // Time.deltaTime * 6, about 10% of the gap per frame at 60 fps.
            if (hit.point.y - transform.position.y > -0.215f)//21.5cm
            {
                if (m_CarType == ECarType.Player && m_IsInFly)
                {
                    m_IsInFly = false;
                }
                transform.position = new Vector3(transform.position.x,
                                                 hit.point.y + 0.01f,//1cm
                                                 transform.position.z);
            }
            else
            {
                m_IsInFly = true;
                transform.position = new Vector3(transform.position.x,
                                                 Mathf.Lerp(transform.position.y, hit.point.y + 0.01f, Time.deltaTime * 6f),
                                                 transform.position.z);
            }
            m_TerrainNormal = hit.normal;
            
            LastPos = hit.point;
            LastObj = hit.collider.gameObject;
        }
        else if(m_ClosePathNode != null)
        {
            transform.position = new Vector3(transform.position.x,
                                             m_ClosePathNode.transform.position.y + 0.01f,
                                             transform.position.z);
        }
    }

    /// <summary>
    /// 检查当前车是否处于飞行状态
    /// </summary>
    /// <returns></returns>
    private bool CheckIsInFly()
    {
        return Physics.Raycast(RaycastInFlyPos.position, -Vector3.up, CheckFlyDistance);
    }

    #endregion
}
