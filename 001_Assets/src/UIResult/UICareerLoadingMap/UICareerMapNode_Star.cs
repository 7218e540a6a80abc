/*
 * Shows a map node's star rating by placing up to MaxStar star slots on an arc around CenterPos
 * and turning on the earned ones. ShowStarAni is the entry point. It lays out the slots, sets both
 * labels and toggles the star objects. When animating, it starts a coroutine that waits, plays the
 * full-star effect and then calls the stored callback. m_Callback and m_MaxStar are shared with
 * that coroutine, so calling ShowStarAni again before it finishes replaces them.
 */
using UnityEngine;
using System.Collections;

public class UICareerMapNode_Star : MonoBehaviour
{
    RegistFunction m_Callback;
    int m_MaxStar;
    public Transform CenterPos;  //圆心点    
    public Transform LookPos;    //发射射线
    public float RadiuDistance;
    public float RefreshAngle = 22.5f;

    public UILabel m_IndexLabel;
    public UILabel m_NorLabel;

    public UISpriteAnimation m_FiveStarAni;
    public TweenScale[] m_ShowStarAni;
    public UISprite[] m_ShowStarBack;

    //Five Star Sprite

    public UISprite m_FiveStarSprite = null;

    public UISprite m_NorStarSprite = null;

    #region Frame
    #endregion

    public void ShowStarAni(int IndexID, int StarCount, int MaxStar, bool IsPlayAni = false, RegistFunction Callbcak = null)
    {
        RefreshStarPosWithCount(MaxStar);
        m_Callback = Callbcak;
        m_MaxStar = MaxStar;
        m_IndexLabel.text = IndexID + "";
        m_NorLabel.text = IndexID + "";

        if (StarCount >= MaxStar)
        {
            m_NorStarSprite.gameObject.SetActive(false);
            m_IndexLabel.gameObject.SetActive(true);
            m_NorLabel.gameObject.SetActive(false);
            // While animating, the index label stays hidden until the coroutine shows it after the
            // full-star effect.
            if (IsPlayAni)
                m_IndexLabel.gameObject.SetActive(false);
        }
        else
        {
            m_IndexLabel.gameObject.SetActive(false);
            m_NorLabel.gameObject.SetActive(true);
        }

        // [UIStar_5] will just play once. 
        if (!IsPlayAni && StarCount >= MaxStar)
        {
            // Without animation, the full-star sprite appears at once; the animated path enables
            // it later in the coroutine.
            m_FiveStarSprite.enabled = true;
        }
        for (int LoopCont = 0; LoopCont < m_ShowStarAni.Length; LoopCont++)
        {
            // Slots past MaxStar stay hidden even if StarCount is larger.
            if (LoopCont < StarCount && LoopCont < MaxStar)
            {
                m_ShowStarAni[LoopCont].gameObject.SetActive(true);
                if (IsPlayAni)
                {
                    m_ShowStarAni[LoopCont].PlayForward();
                    m_ShowStarAni[LoopCont].ResetToBeginning();
                }
            }
            else
            {
                m_ShowStarAni[LoopCont].gameObject.SetActive(false);
            }
        }


        if (IsPlayAni)
        {
            StartCoroutine(WaitShowStarAniOver(StarCount));
        }
    }

    IEnumerator WaitShowStarAniOver(int StarCount)
    {
        // The wait is 0.12 seconds per star, so 3 stars wait 0.36 seconds.
        yield return new WaitForSeconds(StarCount * 0.12f);
        //播放动效
        if (StarCount >= m_MaxStar)
        {
            //Much lightly than using TweenScale to play ani            
            m_FiveStarSprite.enabled = true;
            m_FiveStarSprite.GetComponent<TweenScale>().PlayForward();
            m_FiveStarAni.enabled = true;
            yield return new WaitForSeconds(0.4f);
            m_IndexLabel.gameObject.SetActive(true);
        }
        if (m_Callback != null)
        {
            // The callback only runs on the animated path, whether or not the rating is full.
            m_Callback(null);
        }
    }

    void RefreshStarPosWithCount(int MaxStar)
    {
        for (int LoopCont = 0; LoopCont < m_ShowStarBack.Length; LoopCont++)
        {
            if (MaxStar >= (LoopCont + 1))
            {
                m_ShowStarBack[LoopCont].gameObject.SetActive(true);
            }
            else
            {
                m_ShowStarBack[LoopCont].gameObject.SetActive(false);
            }
        }

        // The arc is centred on 180 degrees, directly below CenterPos, and steps by RefreshAngle.
        // With MaxStar 3 and 22.5, the stars sit at 202.5, 180 and 157.5 degrees.
        float Angle = 180 + ((MaxStar - 1) * RefreshAngle / 2);
        // MaxStar must not exceed the lengths of m_ShowStarBack or m_ShowStarAni.
        for (int LoopCont = 0; LoopCont < MaxStar; LoopCont++)
        {
            float TempAngle = Angle - LoopCont * RefreshAngle;
            // Dividing by degrees per radian converts to radians. Sin gives x and cos gives y, so
            // 0 degrees points up.
            Vector3 SelectPos = new Vector3(Mathf.Sin(TempAngle / 57.29578f) * RadiuDistance, Mathf.Cos(TempAngle / 57.29578f) * RadiuDistance, 0) + CenterPos.position;
            m_ShowStarBack[LoopCont].transform.position = SelectPos;
            m_ShowStarAni[LoopCont].transform.position = SelectPos;
            // Each slot's up axis is aimed at LookPos.
            m_ShowStarBack[LoopCont].transform.up = LookPos.position - m_ShowStarAni[LoopCont].transform.position;
            m_ShowStarAni[LoopCont].transform.up = m_ShowStarBack[LoopCont].transform.up;
        }
    }

    void OnDrawGizmos()
    {
        if (CenterPos != null && RadiuDistance > 0.01)
        {
            // Draws the arc radius in the editor only.
            Gizmos.DrawWireSphere(CenterPos.position, RadiuDistance);
        }
    }
}
