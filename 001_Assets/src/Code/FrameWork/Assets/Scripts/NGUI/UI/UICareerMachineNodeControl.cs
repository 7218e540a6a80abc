/*
 * Shows one career-map node in one of three states (locked, just unlocked, or reached) and fans
 * its star backdrops in an arc around a center point. SetShowAni is the entry point: it stores the
 * level ID, lays out the stars, then switches sprites by state. The unlock state plays a sound and
 * runs WaitUnLockEffect, which later reveals the number label and opens the level's story. Played
 * stories are kept in PlayerPrefs under "GameStory" as a comma-separated list of level IDs.
 * HadPlayedGameStory reads that list and AddNewPlayedGameStoryID appends to it, so the reached
 * state skips stories already recorded.
 */
using System.Collections;
using UnityEngine;

public class UICareerMapNode_UnLock : Controller
{
    public GameObject m_UnLockEffect;
    public GameObject m_UnlockSprite;
    public GameObject m_LockSprite;
    public UILabel m_IndexLabel;
    public UISprite[] m_ShowStarBack;

    /// <summary>
    /// Set by SetShowAni before WaitUnLockEffect starts; the coroutine reads it after its delays.
    /// </summary>
    private uint m_LevelID;

    public Transform CenterPos;
    public Transform LookPos;

    public float RadiuDistance;
    /// <summary>
    /// Degrees between neighbouring stars along the arc.
    /// </summary>
    public float RefreshAngle = 22.5f;

    public void SetShowAni(int LevelIndex, int MaxStar, ECareerMapNodeType LockIndex, uint levelID)
    {
        m_LevelID = levelID;
        RefreshStarPosWithCount(MaxStar);
        m_IndexLabel.text = "" + LevelIndex;
        if (LockIndex == ECareerMapNodeType.Lock)
        {
            m_UnlockSprite.SetActive(false);
            m_IndexLabel.gameObject.SetActive(false);
            m_LockSprite.gameObject.SetActive(true);
        }
        else
            if (LockIndex == ECareerMapNodeType.UnLock)
            {
                m_UnlockSprite.SetActive(true);
                m_IndexLabel.gameObject.SetActive(false);
                m_LockSprite.gameObject.SetActive(false);
                m_UnLockEffect.SetActive(true);
                SoundManager.Singleton().m_SoundEffect.Play("Sound_Unlock");
                StartCoroutine(WaitUnLockEffect());
            }
            else
            {
                m_UnlockSprite.SetActive(true);
                m_IndexLabel.gameObject.SetActive(true);
                m_LockSprite.gameObject.SetActive(false);
                // Only levels whose index leaves remainder 1 when divided by 6 (1, 7, 13, ...) can
                // open a story here, and only if the ID is not yet in the played list.
                if (LevelIndex%6 == 1 && !HadPlayedGameStory(m_LevelID))
                {
                    ShowCareerStory(m_LevelID);
                }
            }
    }

    /// <summary>
    /// Staged reveal: the label appears 0.6 s after unlock, then the effect hides and the story
    /// opens 0.6 s later, 1.2 s in all. The played list is not consulted on this path;
    /// ShowCareerStory still returns early when no story exists for the ID.
    /// </summary>
    IEnumerator WaitUnLockEffect()
    {
        yield return new WaitForSeconds(0.6f);
        m_IndexLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        m_UnLockEffect.SetActive(false);
        ShowCareerStory(m_LevelID);
    }

    void RefreshStarPosWithCount(int MaxStar)
    {
        for (int i = 0; i < m_ShowStarBack.Length; ++i)
        {
            if (MaxStar >= i + 1)
            {
                m_ShowStarBack[i].gameObject.SetActive(true);
            }
            else
            {
                m_ShowStarBack[i].gameObject.SetActive(false);
            }
        }
        // Centers the arc on 180 degrees. With MaxStar 3 and RefreshAngle 22.5, BaseAngle is 202.5
        // and the stars sit at 202.5, 180 and 157.5. Because x uses sin and y uses cos, 180 is
        // straight below CenterPos.
        float BaseAngle = 180 + (MaxStar - 1)*RefreshAngle/2;

        // MaxStar must not exceed m_ShowStarBack.Length, since this loop indexes the array
        // directly.
        for (int i = 0; i < MaxStar; ++i)
        {
            float ShowAngle = BaseAngle - i*RefreshAngle;
            Vector3 pa = new Vector3(Mathf.Sin(ShowAngle/180*Mathf.PI)*RadiuDistance,
                Mathf.Cos(ShowAngle/180*Mathf.PI)*RadiuDistance, 0) + CenterPos.position;

            m_ShowStarBack[i].transform.position = pa;

            // Turns each star's up axis toward LookPos so the stars tilt along the arc.
            m_ShowStarBack[i].transform.up = LookPos.position - m_ShowStarBack[i].transform.position;
        }
    }


    void OnDrawGizmos()
    {
        if (CenterPos != null && RadiuDistance > 0.01)
        {
            Gizmos.DrawWireSphere(CenterPos.position, RadiuDistance);
        }
    }

    /// <summary>
    /// Returns without showing UI or recording anything when the config has no story for the ID.
    /// Otherwise it asks the UI system to open the story screen with the ID as sender, then records
    /// the ID as played.
    /// </summary>
    void ShowCareerStory(uint id)
    {
        LogManager.Log("显示剧情信息！");
        if (!DataConfigStory.Singleton().HasGameStory(id))
        {
            return;
        }
        ShowUIInfo pUIInfo = new ShowUIInfo();
        pUIInfo.pSender = id;
        pUIInfo.UIName = "UIGameStoryInterface";
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, pUIInfo);

        AddNewPlayedGameStoryID(id);
    }

    bool HadPlayedGameStory(uint levelID)
    {
        // Compares whole entries after splitting, so ID 1 does not match a stored 11.
        string ids = PlayerPrefs.GetString("GameStory");
        LogManager.Log("GameStory:" + ids);
        string[] detail = null;
        if (!string.IsNullOrEmpty(ids))
        {
            detail = ids.Split(',');
            for (int i = 0; i < detail.Length; ++i)
            {
                if (detail[i] == levelID.ToString())
                {
                    return true;
                }
            }
        }

        return false;
    }

    void AddNewPlayedGameStoryID(uint levelID)
    {
        // Adds a leading comma only when the key already exists, so the first entry has no
        // separator. Repeated IDs are appended again.
        string value="";
        if(PlayerPrefs.HasKey("GameStory"))
        {
            value = PlayerPrefs.GetString("GameStory");
            value += "," + levelID;
        }
        else
        {
            value = levelID.ToString();
        }
        PlayerPrefs.SetString("GameStory",value);
    }

}
