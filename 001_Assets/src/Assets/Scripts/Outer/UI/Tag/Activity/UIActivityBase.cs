/*
 * Shared base for the activity tabs. A subclass sets act_id, then calls Init to load that
 * activity's config into the icon and title labels. CheckActivity gates actions on the config
 * having loaded and the activity not being over time.
 */
using UnityEngine;

public class UIActivityBase : Controller {

	public UILabel m_title;
	public UILabel m_title2;
	public UISprite m_icon;

	protected ActivityConfigInfo act_config;
	protected uint act_id;
	void Start () {
	
	}
	
	void Update () {
	
	}


	/// <summary>
	/// On a missing config it returns early and leaves the icon and titles unchanged.
	/// </summary>
	public void Init(){
		act_config=DataConfigActivity.Singleton().GetActivityConfigInfo(act_id);
		if (act_config ==null){
			LogManager.LogError("读取月卡活动配置信息出错,活动ID = "+EventConst.Const.MONTH_CARD);
			return;
		}

		// The icon sprite name is built from the activity id.
		m_icon.spriteName="icon_"+act_config.id;
		m_title.text=act_config.name;
		m_title2.text=act_config.title;


	}

	/// <summary>
	/// 检查活动是否有效
	/// </summary>
	/// <returns><c>true</c>, if activity was checked, <c>false</c> otherwise.</returns>
	protected bool CheckActivity(){
		if (act_config == null){
			LogManager.LogError("读取月卡活动配置信息出错,活动ID = "+EventConst.Const.MONTH_CARD);
			return false;
		}
		// Activities past their time window are rejected here, so subclass actions stop early.
		if (ActivityDataManager.Instance.IsOverTime(act_config.id,true)){
			return false;
		}
	
		return true;
	}
}
