/*
 * Shows a snow particle effect tied to the player's car once the snow init event arrives, scaling
 * its emission by the level that event carries. After init, the shared weather enable and disable
 * events switch it on and off; before init they are ignored, so snow stays hidden until then.
 * Unlike rain, it has no per-frame update.
 */
using UnityEngine;

public class EffectSnowRotate : Controller 
{
	/// <summary>
	/// 是否能够开启
	/// </summary>
	bool IsEnable				= false;

	/// <summary>
	/// 雪花
	/// </summary>
	ParticleSystem[]			mSnowParticle;

	/// <summary>
	/// 雪花
	/// </summary>
	Transform 					mSnowTransform;

	/// <summary>
	/// 容器
	/// </summary>
	Transform					mCurrentTransform;

	#region Event
	void OnEnable() 
	{
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INTI_SNOW, OnHandleInitSnow);
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_WEATHER_EFFECT, OnHandleEnableWeatherEffect);
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DISABLE_WEATHER_EFFECT, OnHandleDisableWeatherEffect);
	}

	void OnDisable() 
	{
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INTI_SNOW, OnHandleInitSnow);
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_WEATHER_EFFECT, OnHandleEnableWeatherEffect);
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DISABLE_WEATHER_EFFECT, OnHandleDisableWeatherEffect);
	}

	object OnHandleInitSnow(object pSender) 
	{
		// The car comes from the current level, which must be a GameSceneMainGame or the cast
		// throws.
		OtherTool.FixTransformParent(((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.transform, mSnowTransform);

		IsEnable				= true;
		mSnowTransform.gameObject.SetActive(true);

		for (int i = 0; i < mSnowParticle.Length; i++) 
		{
			// pSender must be a boxed int; 2 scales each rate by 0.4, and 5 or more leaves it
			// unchanged.
			mSnowParticle[i].emissionRate	*= Mathf.Clamp01((int)pSender / 5.0f);
		}
		return null;
	}

	object OnHandleEnableWeatherEffect(object pSender) 
	{
		if (!IsEnable) 
		{
			return null;
		}
		mSnowTransform.gameObject.SetActive(true);
		return null;
	}

	object OnHandleDisableWeatherEffect(object pSender) 
	{
		if (!IsEnable) 
		{
			return null;
		}
		mSnowTransform.gameObject.SetActive(false);
		return null;
	}

	#endregion

	#region Mono
	/// <summary>
	/// Awakes this instance.
	/// </summary>
	void Awake() 
	{
		mSnowTransform			= transform.FindChild("Snow");
		mCurrentTransform		= transform;
		mSnowParticle 			= mSnowTransform.GetComponentsInChildren<ParticleSystem>();
		mSnowTransform.gameObject.SetActive(false);
	}

	#endregion
}
