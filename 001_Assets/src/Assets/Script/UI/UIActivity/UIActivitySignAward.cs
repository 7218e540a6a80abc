/*
 * Shows one day cell in the sign grid: the config's reward icon and count. When the day is
 * finished, the count is swapped for a signed mark.
 */
using UnityEngine;

public class UIActivitySignAward : Controller
{
    public UITexture icon;
    public UILabel txt_count;
    public UISprite isSign;

    /// <summary>
    /// Public so that UIActivitySign can read the day's reward type.
    /// </summary>
    public LoginRewardConfigInfo m_config;

    public GameObject m_eff;

    #region

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowInfo(LoginRewardConfigInfo config)
    {
        m_config = config;
        // config must not be null, since its reward is read at once.
        RewardShowInfo reward = AwardHandle.GetRewardShowInfo(m_config.reward);
        if (reward != null)
        {
            txt_count.text = m_config.reward.value_str;
            icon.mainTexture = reward.texture;
            icon.MakePixelPerfect();
        }
        else
        {
            txt_count.text = string.Empty;
            icon.mainTexture = null;
        }
    }

    public void Finished(bool bo)
    {
        // Finished shows the mark and hides the count; unfinished does the reverse.
        isSign.gameObject.SetActive(bo);
        txt_count.gameObject.SetActive(!bo);

    }
    #endregion
}
