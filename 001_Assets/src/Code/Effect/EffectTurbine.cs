using UnityEngine;
using System.Collections;

public class EffectTurbine : MonoBehaviour 
{
	/// <summary>
	/// 出现的特效
	/// </summary>
	public GameObject		m_ShowEffect;

	/// <summary>
	/// 出现后网状螺旋的特效
	/// </summary>
	public GameObject		m_TurbineEffect;

	/// <summary>
	/// Meshesr的动画
	/// </summary>
	Animation				m_MeshAni;

	/// <summary>
	/// 粒子数组
	/// </summary>
	ParticleSystem[]		mShowParticle;
	ParticleSystem[]		mTurbineParticle;

	/// <summary>
	/// 是否已经开启
	/// </summary>
	bool					IsPlayEffect = false;

	void Awake() 
	{
		m_MeshAni			= m_ShowEffect.GetComponentInChildren<Animation>();
		mShowParticle 		= m_ShowEffect.GetComponentsInChildren<ParticleSystem>();
		mTurbineParticle 	= m_TurbineEffect.GetComponentsInChildren<ParticleSystem>();

		for (int i = 0; i < mShowParticle.Length; i++) 
		{
			mShowParticle[i].Stop();
		}
		m_TurbineEffect.SetActive(false);
	}

	#region Public_Interface
	/// <summary>
	/// Sets the enable.
	/// </summary>
	/// <param name="IsEnable">Is enable.</param>
	public void SetIsEnable(bool IsEnable) 
	{
		if (IsEnable) 
		{
			SetEnable();
		}
		else 
		{
			SetDisable();
		}
	}

	/// <summary>
	/// Sets the enable.
	/// </summary>
	public void SetEnable() 
	{
		if (IsPlayEffect) 
		{
			return;
		}

		for (int i = 0; i < mShowParticle.Length; i++) 
		{
			mShowParticle[i].Stop();
			mShowParticle[i].Play();
		}

		m_TurbineEffect.SetActive(false);
		m_MeshAni.Play("Start");
		StopCoroutine("WaitHideEffect");
		StartCoroutine(WaitShowTurbine());

		IsPlayEffect		= true;
	}

	/// <summary>
	/// Ons the show turbine.
	/// </summary>
	private IEnumerator WaitShowTurbine() 
	{
		yield return new WaitForSeconds(0.8f);
		m_TurbineEffect.SetActive(true);
	}

	/// <summary>
	/// Sets the disable.
	/// </summary>
	public void SetDisable() 
	{
		if (!IsPlayEffect) 
		{
			return;
		}

		m_TurbineEffect.SetActive(false);

		IsPlayEffect 		= false;
		StartCoroutine(WaitHideEffect());
	}

	/// <summary>
	/// Ons the hide effect.
	/// </summary>
	private IEnumerator WaitHideEffect() 
	{
		yield return new WaitForSeconds(0.3f);
		m_MeshAni.Play("End");
	}
	#endregion
}
