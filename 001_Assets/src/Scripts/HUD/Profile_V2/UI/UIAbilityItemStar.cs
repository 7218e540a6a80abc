/*
 * Shows a level as stars, with two levels per star position: mStarList holds one sprite per odd
 * level and mEmptyStarList one per even level. For level 5, ceil(5/2) = 3 entries of mStarList and
 * floor(5/2) = 2 of mEmptyStarList are active. Sprites above the activation level stay visible but
 * greyed.
 */
using UnityEngine;

public class UIAbilityItemStar : MonoBehaviour
{
    public UISprite[] mStarList;
    public UISprite[] mEmptyStarList;
    public string StartSpriteName;
    public string EmptySpriteName;
    private uint show_num = 0;
    private uint activation_num = 0;
    private bool IsInit = false;

    private void Awake()
    {
        Init();
    }

    public void SetLevel(uint Level, uint activation)
    {
        show_num = Level;
        activation_num = activation;
        SetStarShow();
    }

    private void Init()
    {
        // Awake draws the bars with both counts at 0, hiding every sprite until SetLevel is
        // called.
        IsInit = true;
        SetStarShow();
    }

    //活着的不一定都是激活过的
    //激活过的一定是活着的
    private void SetStarShow()
    {
        int num = Mathf.CeilToInt((float)show_num / 2);
        int a_num = Mathf.CeilToInt((float)activation_num / 2);
        for (int i = 0; i < mStarList.Length; ++i)
        {
            mStarList[i].SetIsGray(a_num <= i);
            if (num > i)
            {
                mStarList[i].gameObject.SetActive(true);
            }
            else
            {
                mStarList[i].gameObject.SetActive(false);
            }
        }

        num = Mathf.FloorToInt((float)show_num / 2);
        a_num = Mathf.FloorToInt((float)activation_num / 2);
        for (int i = 0; i < mEmptyStarList.Length; ++i)
        {
            mEmptyStarList[i].SetIsGray(a_num <= i);
            if (num > i)
            {
                mEmptyStarList[i].gameObject.SetActive(true);
            }
            else
            {
                mEmptyStarList[i].gameObject.SetActive(false);
            }
        }
    }

    public UISprite GetSpriteByLv(uint lv)
    {
        // Odd levels map to mStarList[lv/2] and even levels to mEmptyStarList[lv/2 - 1]: level 5
        // gives mStarList[2], level 4 gives mEmptyStarList[1], and level 0 falls back to index 0.
        // Levels past the end return the last sprite.
        int index = (int)lv / 2;

        if (lv % 2 == 0)
        {
            if (index >= mEmptyStarList.Length)
            {
                return mEmptyStarList[mEmptyStarList.Length - 1];
            }
            else
            {
                return mEmptyStarList[Mathf.Max(0, index - 1)];
            }
        }
        else
        {
            if (index >= mStarList.Length)
            {
                return mStarList[mStarList.Length - 1];
            }
            else
            {
                return mStarList[index];
            }
        }
    }
}
