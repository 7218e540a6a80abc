/*
 * Star rating animation for the result screen. It lays out MaxStar star slots on an arc round
 * CenterPos, hides stars above the earned count, and after a delay shows a gold or a grey cup
 * before reporting back. SetStar drives it: it hides unearned stars, places and scales the slots,
 * schedules one sound per slot, and then starts a coroutine. That coroutine waits 0.18 s per
 * earned star before the cup and 0.2 s more before the callback.
 */
using UnityEngine;
using System.Collections;

public class UIGameResult_StarAni : MonoBehaviour 
{
    public GameObject mCupNode;
    public GameObject mCupGrayNode;

    public GameObject[] mStarList;
    public GameObject[] mStarBackList;

	private RegistFunction m_Callback;

    public Transform CenterPos;
    public Transform LookPos;
    public float RadiuDistance;

    /// <summary>
    /// Degrees between neighbouring stars on the arc.
    /// </summary>
    public float RefreshAngle = 22.5f;

    void Awake()
    {
        mCupNode.SetActive(false);
        mCupGrayNode.SetActive(false);
    }

    public void SetStar(RegistFunction Callback,int Star = 5,int MaxStar = 5)
    {
        // Stars at an index of at least Star or MaxStar are hidden: Star = 3 with MaxStar = 5
        // hides stars 3 and 4. Earned stars aren't activated here and keep their existing state.
        for (int i = 0; i < mStarList.Length; ++i)
        {
            if (Star <= i || MaxStar <= i)
            {
                mStarList[i].SetActive(false);
            }
        }
        RefreshStarPosWithCount(MaxStar);
        m_Callback = Callback;

	    // Clamped to the maximum, so Star = 7 with MaxStar = 5 counts as 5 and gives the full cup.
	    StartCoroutine (WaitShowCupAni (Mathf.Min (Star, MaxStar), MaxStar));
    }

	IEnumerator WaitShowCupAni(int StarCount,int MaxStar)
	{
		// Uses the same 0.18 s step as the star sounds, so 3 earned stars show the cup after 0.54
		// s.
		yield return new WaitForSeconds (StarCount * 0.18f);
        // The gold cup needs every star; any shortfall shows the grey one.
        if (StarCount >= MaxStar)
		{
			mCupNode.SetActive (true);
		}
		else
		{
			mCupGrayNode.SetActive (true);
		}
		StartCoroutine (WaitShowCupAniOver ());
	}

	IEnumerator WaitShowCupAniOver()
	{
		yield return new WaitForSeconds (0.2f);

		// A null callback ends the animation quietly.
		if (m_Callback != null)
			m_Callback (null);
	}

    void RefreshStarPosWithCount(int MaxStar)
    {
        for (int i = 0; i < mStarBackList.Length; ++i)
        {
            // Slot i is shown when i < MaxStar, and its sound plays 0.18 * i seconds later, so
            // slot 0 sounds at once.
            if (MaxStar >= i + 1)
            {
                mStarBackList[i].gameObject.SetActive(true);
                Invoke("playStarSound", (float)(0.18 * i));
            }
            else
            {
                mStarBackList[i].gameObject.SetActive(false);
            }
        }

        // Centres the arc on straight up: MaxStar = 5 with 22.5° starts at -45°, giving -45,
        // -22.5, 0, 22.5 and 45.
        float StartAngle = -((MaxStar-1)*RefreshAngle/2);

        for (int i = 0; i < MaxStar; ++i)
        {
            float tAngle = StartAngle + i * RefreshAngle;
            // Dividing by 57.29578 turns degrees into radians. Sin gives x and cos gives y, so 0°
            // sits directly above CenterPos at RadiuDistance. Both star arrays need at least
            // MaxStar entries.
            Vector3 _pos = new Vector3(Mathf.Sin(tAngle / 57.29578f) * RadiuDistance, Mathf.Cos(tAngle / 57.29578f) * RadiuDistance, 0) + CenterPos.position;
            mStarBackList[i].transform.position = _pos;
            mStarList[i].transform.position = _pos;
            // Scale is largest in the middle and drops 0.2 per step outward. For MaxStar = 5 the
            // base is 0.2 + 0.8 - 0.4 = 0.6, giving 0.6, 0.8, 1.0, 0.8, 0.6. For MaxStar = 4 the
            // scales are 0.6, 0.8, 0.8, 0.6.
            mStarBackList[i].transform.localScale = Vector3.one * ((MaxStar % 2) * 0.2f + 0.8f - 0.2f * ((MaxStar - 1) / 2) + (i > MaxStar / 2 - 1 ? MaxStar - i - 1 : i) * 0.2f);
            // The star's tween target copies its slot's scale. ResetToBeginning rewinds the tween
            // so that, when it plays, the star grows to that size.
            mStarList[i].GetComponent<TweenScale>().to = mStarBackList[i].transform.localScale;
            mStarList[i].GetComponent<TweenScale>().ResetToBeginning();
        }

    }

    void playStarSound()
    {
        SoundManager.Singleton().m_SoundEffect.Play("FinishGameStar");
    }

    #region UGUITest
    /// <summary>
    /// Editor-only aid: draws the circle the stars are placed on.
    /// </summary>
    void OnDrawGizmos()
    {
        if (CenterPos != null && RadiuDistance > 0.01)
        {
            Gizmos.DrawWireSphere(CenterPos.position, RadiuDistance);
        }
    }
    #endregion

}
