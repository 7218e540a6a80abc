/*
 * Lights a row of turn-indicator sprites from the player car's angle. Each angle event is clamped
 * to ±45 degrees and scaled to a percent, and LevelByPercent maps that to a signed level.
 * SpriteSolidListByLevel then splits the solid sprites into those to show on the turning side and
 * all the rest, which are hidden.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UIMainGameHintTurn : Controller
{
    public UISprite[] m_SpriteLeftHollow;
    public UISprite[] m_SpriteLeftSolid;

    public UISprite[] m_SpriteRightHollow;
    public UISprite[] m_SpriteRightSolid;

    /// <summary>
    /// Buffer returned by SpriteSolidListByLevel. It is cleared on each call, so its contents are
    /// valid only until the next call.
    /// </summary>
    private List<UISprite> m_CacheSpriteList = new List<UISprite>();

    int m_CacheLength;
    float m_Factor;

    List<UISprite> SpriteSolidListByLevel(int vLevel, out List<UISprite> vOthersSpriteSolidList)
    {
        if (Mathf.Abs(vLevel) > m_SpriteRightSolid.Length)
        {
            Debug.LogError("vLevel:" + vLevel);
        }
        vOthersSpriteSolidList = new List<UISprite>();
        m_CacheSpriteList.Clear();

        if (vLevel > 0)
        {
            m_CacheLength = m_SpriteRightSolid.Length;

            // The loop bound clamps the count, so a level above the sprite count lights the whole
            // side and the second loop adds nothing.
            for (int i = 0; i < (vLevel <= m_CacheLength ? vLevel : m_CacheLength); ++i)
            {
                m_CacheSpriteList.Add(m_SpriteRightSolid[i]);
            }
            for (int i = vLevel; i < m_CacheLength; ++i)
            {
                vOthersSpriteSolidList.Add(m_SpriteRightSolid[i]);
            }
            vOthersSpriteSolidList.AddRange(m_SpriteLeftSolid);
        }
        else
        {
            vLevel = -vLevel;
            m_CacheLength = m_SpriteLeftSolid.Length;
            for (int i = 0; i < (vLevel <= m_CacheLength ? vLevel : m_CacheLength); ++i)
            {
                m_CacheSpriteList.Add(m_SpriteLeftSolid[i]);
            }
            for (int i = vLevel; i < m_CacheLength; ++i)
            {
                vOthersSpriteSolidList.Add(m_SpriteLeftSolid[i]);
            }
            vOthersSpriteSolidList.AddRange(m_SpriteRightSolid);
        }

        return m_CacheSpriteList;
    }

    int LevelByPercent(float vPercent)
    {
        int Level;
        // The 0.001 offset keeps exact step boundaries in the lower level. With 4 sprites per side
        // m_Factor is 2: a percent of 1 gives floor(9.999 / 2) = 4, 0.5 gives 2, 0.2 gives 0, and
        // -1 gives ceil(-9.999 / 2) = -4.
        if (vPercent > 0)
            Level = Mathf.FloorToInt((vPercent * 10 - 0.001f) / m_Factor);
        else
            Level = Mathf.CeilToInt((vPercent * 10 + 0.001f) / m_Factor);

        return Level;
    }

    void Awake()
    {
        // Splits the 0..10 range into one more step than there are sprites per side. With 4
        // sprites the levels change every 0.2 of percent, and level 4 needs a percent above 0.8.
        m_Factor = 10.0f / (m_SpriteRightSolid.Length + 1);
    }

    void Start()
    {

    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_PLAYER_ANGLE_CHANGER, OnHandlePlayerAngleChange);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_PLAYER_ANGLE_CHANGER, OnHandlePlayerAngleChange);
    }

    object OnHandlePlayerAngleChange(object arg)
    {
        float AngleValue = (float)arg;
        // An angle of 22.5 gives 0.5; 45 degrees or more in either direction saturates at ±1.
        float Percent = Mathf.Clamp(AngleValue / 45, -1, 1);
        int Level = LevelByPercent(Percent);

        List<UISprite> OthersSpriteSolidList;
        List<UISprite> Target = SpriteSolidListByLevel(Level, out OthersSpriteSolidList);
        foreach (UISprite ui in Target)
        {
            ui.gameObject.SetActive(true);
        }
        foreach (UISprite ui in OthersSpriteSolidList)
        {
            ui.gameObject.SetActive(false);
        }

        return null;
    }

    /// <summary>
    /// Waits vSecond seconds of scaled game time, then activates vActiveObj.
    /// </summary>
    IEnumerator WaitTime(GameObject vActiveObj, float vSecond)
    {
        yield return new WaitForSeconds(vSecond);
        vActiveObj.SetActive(true);

    }
}
