/*
 * Shows one reward row. It looks up display info for a reward element and fills the icon, count,
 * name, title and intro. If no display info is found, it blanks all of them.
 */
using UnityEngine;

public class UIActivityRechargeAward : MonoBehaviour
{
    public UITexture m_texIcon;
    public UILabel m_txtCount;
    public UILabel m_txtName;
    public UILabel m_txtTitle;
    public UILabel m_txtIntro;

    public RewardElemInfo m_info;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowInfo(RewardElemInfo info)
    {
        m_info = info;
        RewardShowInfo reward = AwardHandle.GetRewardShowInfo(m_info);
        if (reward != null)
        {
            // The count text comes from the element's value_str, not from the display info.
            m_txtCount.text = m_info.value_str;
            m_txtName.text = reward.Name;
            m_txtTitle.text = reward.intro3;
            m_txtIntro.text = reward.intro2;
            m_texIcon.mainTexture = reward.texture;
            // Resizes the icon widget to the new texture's size.
            m_texIcon.MakePixelPerfect();
        }
        else
        {
            m_txtCount.text = string.Empty;
            m_txtName.text = string.Empty;
            m_txtTitle.text = string.Empty;
            m_txtIntro.text = string.Empty;
            m_texIcon.mainTexture = null;
        }
    }

}
