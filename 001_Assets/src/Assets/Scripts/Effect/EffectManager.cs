using UnityEngine;

#region	EffectManager
/**
 *	@class EffectManager
 *	@brief 特效管理器
 *	@date 2015.02.04
 */
public class EffectManager : Controller 
{
	static EffectManager	m_Instance;
	public GameObject		UpStarSucceedEff;
	private GameObject		PlayingEff;

	public static EffectManager Singleton() 
	{
		return m_Instance;
	}

	/// <summary>
	/// Awakes this instance.
	/// </summary>
	void Awake() 
	{
		m_Instance			= this;
	}

	#region UI_Public_Interface
	/// <summary>
	/// Shows the up star succeed eff.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void ShowUpStarSucceedEff(Vector3 pos) 
	{
		RemoveEff();

		GameObject Go		= Instantiate(UpStarSucceedEff) as GameObject;

		GameObjectTool.AttachToFatherWithRestore(Go, gameObject);
		NGUITools.SetLayer(Go, gameObject.layer);
		Go.transform.localPosition	= pos;

		PlayingEff			= Go;
		this.Invoke("RemoveEff", 2f);
	}
	#endregion

	#region Private_Function
	/// <summary>
	/// Removes the eff.
	/// </summary>
	private void RemoveEff() 
	{
		if (PlayingEff != null)
		{
			Destroy(PlayingEff);
		}
	}
	#endregion
}
#endregion
