/*
 * Shows a rain particle effect only after the rain init event, scaling its emission by the level
 * that event carries, and then lets the shared weather enable and disable events toggle it. While
 * running, Update places this container behind the player's car each frame and tilts the rain
 * forward with the car's speed. Following starts on game start and stops when the main car
 * switches, in both cases only if the rain object is already active; because the rain is first
 * activated by init, which also sets the car, Update never runs without a car.
 */
using UnityEngine;

public class EffectRainRotate : Controller 
{
	/// <summary>
	/// 是否能够开启
	/// </summary>
	bool IsEnable				= false;

	/// <summary>
	/// 雨滴
	/// </summary>
	ParticleSystem[]			mRainParticle;

	/// <summary>
	/// 雨滴
	/// </summary>
	Transform 					mRainTransform;

	/// <summary>
	/// 容器
	/// </summary>
	Transform					mCurrentTransform;

	/// <summary>
	/// 赛车
	/// </summary>
	GameCarPlayer				m_Car;

	/// <summary>
	/// 是否更新
	/// </summary>
	bool						m_IsUpdate					= false;

	#region Event
	void OnEnable() 
	{
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartUI);
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INTI_RAIN, OnHandleInitRain);
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_WEATHER_EFFECT, OnHandleEnableWeatherEffect);
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DISABLE_WEATHER_EFFECT, OnHandleDisableWeatherEffect);
	}

	void OnDisable() 
	{
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartUI);
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INTI_RAIN, OnHandleInitRain);
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_WEATHER_EFFECT, OnHandleEnableWeatherEffect);
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DISABLE_WEATHER_EFFECT, OnHandleDisableWeatherEffect);
	}

	/// <summary>
	/// pSender must be a boxed int; for example 3 scales each system's current rate by 0.6, 5 or
	/// more leaves it unchanged, and 0 stops emission.
	/// </summary>
	object OnHandleInitRain(object pSender) 
	{
		IsEnable				= true;
		m_Car 					= ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
		mRainTransform.gameObject.SetActive(true);

		for (int i = 0; i < mRainParticle.Length; i++) 
		{
			mRainParticle[i].emissionRate	*= Mathf.Clamp01((int)pSender / 5.0f);
		}
		return null;
	}

	object OnHandleEnableWeatherEffect(object pSender) 
	{
		if (!IsEnable) 
		{
			return null;
		}
		mRainTransform.gameObject.SetActive(true);
		return null;
	}

	object OnHandleDisableWeatherEffect(object pSender) 
	{
		if (!IsEnable) 
		{
			return null;
		}
		mRainTransform.gameObject.SetActive(false);
		return null;
	}

	object OnListenSwitchCar(object pSender) 
	{
		if (!mRainTransform.gameObject.activeSelf) 
		{
			return null;
		}
		m_IsUpdate				= false;
		return null;
	}

	object OnListenStartUI(object pSender) 
	{
		if (!mRainTransform.gameObject.activeSelf) 
		{
			return null;
		}
		m_IsUpdate				= true;
		return null;
	}

	#endregion

	#region Mono
	/// <summary>
	/// Awakes this instance.
	/// </summary>
	void Awake() 
	{
		mRainTransform			= transform.FindChild("Rain");
		mCurrentTransform		= transform;
		mRainParticle 			= mRainTransform.GetComponentsInChildren<ParticleSystem>();
		mRainTransform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() 
	{
		if (!m_IsUpdate) 
		{
			return;
		}

		// Puts the container on the line behind the car, as far back as its parent is from the
		// car, then flattens its local height to zero.
		mCurrentTransform.position	= m_Car.transform.position - m_Car.transform.forward *  
							(mCurrentTransform.parent.position - m_Car.transform.position).magnitude;

		mCurrentTransform.localPosition	= new Vector3(mCurrentTransform.localPosition.x, 0, 
													  mCurrentTransform.localPosition.z);

		// Target tilt is speed times 0.072 degrees, capped at 26: speed 200 gives 14.4, speed 400
		// is held at 26; the angle eases toward it at five times frame time.
		mRainTransform.localEulerAngles = Vector3.Lerp(mRainTransform.localEulerAngles, 
							new Vector3(Mathf.Clamp(m_Car.mCurrenMoveSpeed * 0.072f, 0f, 26f), 0, 0), 
													   Time.deltaTime * 5.0f);
	}
	#endregion
}
