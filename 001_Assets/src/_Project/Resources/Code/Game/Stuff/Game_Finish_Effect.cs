/*
 * Plays this object's audio AudioFixTime seconds after each enable, and hides stars beyond a given
 * count.
 */
using UnityEngine;
using System.Collections;

public class Game_Finish_Effect : MonoBehaviour
{
    public GameObject mStarNode;
    public GameObject[] mStarList;
    public float AudioFixTime =0.1f;

    void OnEnable()
    {
        StartCoroutine(WaitPlay());
    }
    IEnumerator WaitPlay()
    {
        yield return new WaitForSeconds(AudioFixTime);
        this.gameObject.audio.Play();
    }
    public void SetStar(int Star = 5)
    {
        for (int i=0; i < mStarList.Length; i++)
        {
            // Hides indices at or above Star, e.g. Star 3 hides 3 and 4; nothing here shows them
            // again.
            if (Star<= i)
            {
                mStarList[i].SetActive(false);
            }
        }
    }
    public void CloseStar()
    {
        mStarNode.SetActive(false);
    }
}
