/*
 * Reward icon cell. ShowInfo stores the reward; when AwardHandle returns display info, it sets the
 * count text and the icon at pixel-perfect size, and otherwise blanks both.
 */
using UnityEngine;


public class UITaskAwardItem : MonoBehaviour {

	public UITexture m_texIcon;
	public UILabel m_txtCount;

	public RewardElemInfo m_info;

	// Use this for initialization
	void Start () {

	}
	

	public void ShowInfo(RewardElemInfo info) {

		this.m_info = info;

		RewardShowInfo showInfo = AwardHandle.GetRewardShowInfo(m_info);
		if(showInfo != null) {
			m_txtCount.text = m_info.value_str;
			m_texIcon.mainTexture = showInfo.texture;
			m_texIcon.MakePixelPerfect();
		} else {
			m_txtCount.text = string.Empty;
			m_texIcon.mainTexture = null;
		}
	}
}
