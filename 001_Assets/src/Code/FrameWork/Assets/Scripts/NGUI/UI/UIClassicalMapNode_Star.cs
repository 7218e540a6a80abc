/*
 * Lays out MaxStar star slots on an arc around CenterPos and shows the earned ones, optionally
 * replaying their scale tweens. Each ShowStarAni call first repositions backdrops and star sprites
 * together, then turns stars on or off by count.
 */
using UnityEngine;

public class UIClassicalMapNode_Star : MonoBehaviour {

    public TweenScale[] m_ShowStarAni;
    public GameObject[] m_ShowStarBack;


    public Transform CenterPos;
    public Transform LookPos;

    public float RadiuDistance;
    public float RefreshAngle = 22.5f;

    public void ShowStarAni(int IndexID, int StarCount, int MaxStar, bool IsPlayAni = false)
    {
        RefreshStarPosWithCount(MaxStar);
        for (int i = 0; i < m_ShowStarAni.Length; i++)
        {
            // A star shows only when its index is below both StarCount and MaxStar. With 2 of 6,
            // stars 0 and 1 show and stars 2 to 5 hide.
            if (i < StarCount && i < MaxStar)
            {
                m_ShowStarAni[i].gameObject.SetActive(true);
                if (IsPlayAni)
                {
                    // PlayForward followed by ResetToBeginning makes each star play its tween from
                    // the start.
                    m_ShowStarAni[i].PlayForward();
                    m_ShowStarAni[i].ResetToBeginning();
                }
            }
            else
            {
                m_ShowStarAni[i].gameObject.SetActive(false);
            }
        }
    }

    void RefreshStarPosWithCount(int MaxStar)
    {
        for (int i = 0; i < m_ShowStarBack.Length; ++i)
        {
            if (MaxStar >= i + 1)
            {
                m_ShowStarBack[i].SetActive(true);
            }
            else
            {
                m_ShowStarBack[i].SetActive(false);
            }
        }
        // Uses the same arc as the career node. Six stars at 22.5 degrees give BaseAngle 236.25
        // and spread down to 123.75, with 180 directly below CenterPos.
        float BaseAngle = 180 + (MaxStar - 1)*RefreshAngle/2;

        // Both arrays must hold at least MaxStar entries.
        for (int i = 0; i < MaxStar; ++i)
        {
            float ShowAngle = BaseAngle - i*RefreshAngle;
            Vector3 pa = new Vector3(Mathf.Sin(ShowAngle/180*Mathf.PI)*RadiuDistance,
                Mathf.Cos(ShowAngle/180*Mathf.PI)*RadiuDistance, 0) + CenterPos.position;

            m_ShowStarBack[i].transform.position = pa;

            m_ShowStarAni[i].transform.position = pa;

            m_ShowStarBack[i].transform.up = LookPos.position - m_ShowStarAni[i].transform.position;
            // The star copies the backdrop's orientation so both face LookPos.
            m_ShowStarAni[i].transform.up = m_ShowStarBack[i].transform.up;

        }
    }


    /// <summary>
    /// Editor-only outline of the arc radius around CenterPos.
    /// </summary>
    void OnDrawGizmos()
    {
        if (CenterPos != null && RadiuDistance > 0.01)
        {
            Gizmos.DrawWireSphere(CenterPos.position, RadiuDistance);
        }
    }
}
