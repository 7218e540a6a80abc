/*
 * One row of the online result list, showing portrait, name, score and rank. It starts pitched
 * edge-on so its rotation tween can flip it into view. It listens for portrait-loaded events to
 * fill in a portrait that was not ready when set, and turns on its player highlight when the
 * parent broadcasts OnHandleLightUpMe.
 */
using UnityEngine;

public class UIResultOnline_RankItem : Controller {
    public UITexture m_PlayerPortrait;
    public UILabel m_PlayerName;
    public UILabel m_PlayerScore;
    public UISprite m_SpecialRank;
    public UILabel m_Rank;
    public int m_RankIndex;
    public TweenRotation m_TweenRotation;
    private uint m_UserId;

    public GameObject m_IsMySelfRoot;
    bool _IsMySelf = false;

    public uint GetUserId()
    {
        return m_UserId;
    }
    public void SetPlayerPortrait(uint vUserId)
    {
        // The argument is kept as m_UserId because the later portrait-loaded handler looks the
        // texture up by this id.
        m_UserId = vUserId;
        var mTex = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(vUserId);
        // A null texture leaves the current portrait until OnHandleLoadedPortrait finds it.
        if (mTex != null)
        {
            m_PlayerPortrait.mainTextureUnconvertedMaterial = mTex;
        }
    }

    void Start()
    {
        var mLocalRotation = m_TweenRotation.transform.localEulerAngles;
        // Sets the row to 90 degrees on X so it starts edge-on before its tween plays.
        mLocalRotation.x = 90;
        m_TweenRotation.transform.localEulerAngles = mLocalRotation;
    }

    public int GetRank()
    {
        return m_RankIndex;
    }
    public void SetRank(int vIndex)
    {
        m_RankIndex = vIndex;
            // The special rank sprite is always hidden here; only the numeric label is used.
            m_SpecialRank.gameObject.SetActive(false);
        m_Rank.text = vIndex.ToString();
    }

    public void SetPlayerName(string vName)
    {
        m_PlayerName.text = vName;
    }

    public void SetPlayerScore(string vScore)
    {
        m_PlayerScore.text = vScore;
    }

    public void SetIsMySelf()
    {
        _IsMySelf = true;
    }

    void OnHandleLightUpMe()
    {
        // Only rows marked with SetIsMySelf respond to the broadcast.
        if(_IsMySelf)
        {
            m_IsMySelfRoot.SetActive(true);
        }
    }

    public void SetVisibleRank(bool vVisible)
    {
        m_SpecialRank.gameObject.SetActive(vVisible);
        m_Rank.gameObject.SetActive(vVisible);
    }
    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    /// <summary>
    /// 头像资源异步获得
    /// </summary>
    object OnHandleLoadedPortrait(object vArg)
    {
        // Every portrait-loaded event triggers a lookup by this row's id, so a row updates
        // whenever its own picture becomes available.
        var mData = GetPortraitFile.Singleton().GetWithId(m_UserId);
        if (mData != null)
        {
            m_PlayerPortrait.mainTextureUnconvertedMaterial = mData;
        }
        return null;
    }
}
