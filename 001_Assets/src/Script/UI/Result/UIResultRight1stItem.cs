/*
 * One leaderboard row. The panel starts fully transparent, the rank text comes from the row's
 * sibling position, and the portrait is set from the id passed to InitWith. The portrait is set
 * again whenever a portrait-loaded event fires while the row is enabled.
 */
using UnityEngine;

public class UIResultRight1stItem : Controller
{
    public UITexture m_Portrait;
    public UILabel m_DescriptionLabel;
    public UILabel m_ValueLabel;
    public UILabel m_RankLabel;
    public UIPanel m_RootPanel;
    public uint m_CharId;

    public GameObject m_LightUpCreatAni;
    void Awake()
    {
        // Starts invisible; the manager's alpha tween fades it in.
        m_RootPanel.alpha = 0;
    }
	void Start()
	{
	    Transform tempParentTran = transform.parent;
	    for (int i = 0; i < tempParentTran.childCount; ++i)
	    {
	        if (tempParentTran.GetChild(i).transform == transform)
	        {
	            // Rank is the 1-based sibling position, e.g. the third child shows 3.
	            m_RankLabel.text = string.Empty + (i + 1);
	        }
	    }
	}

    public void ShowLightUpAni()
    {
        GameObject tempAniWindow = (UnityEngine.Object.Instantiate(m_LightUpCreatAni)) as GameObject;
        NGUITools.SetLayerWithAttach(tempAniWindow, gameObject, Vector3.one);
    }
    public bool ItemIsMe
    {
        set
        {
            // Only true has an effect: it recolours the description, and setting false leaves the
            // colour unchanged.
            if (value)
            {
                m_DescriptionLabel.color = new Color(0.8f, 0.5764706f, 0.1764706f);
            }
        }
    }
    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }
    public void InitWith(uint vCharId)
    {
        m_CharId = vCharId;
        // Uses the texture if it is already available; otherwise OnHandleLoadedPortrait fills it
        // when the load event arrives.
        Texture2D tempTexture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_CharId);
        if (tempTexture != null && m_Portrait != null)
        {
            m_Portrait.mainTextureUnconvertedMaterial = tempTexture;
        }
    }

    object OnHandleLoadedPortrait(object vArg)
    {
        // Any portrait-loaded event triggers a fresh lookup by this row's m_CharId.
        Texture2D tempTexture = GetPortraitFile.Singleton().GetWithId(m_CharId);
        if (tempTexture != null && m_Portrait != null)
        {
            m_Portrait.mainTextureUnconvertedMaterial = tempTexture;
        }

        return null;
    }
}
