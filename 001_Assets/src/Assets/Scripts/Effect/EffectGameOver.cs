using UnityEngine;
using System.Collections.Generic;

#region	EffectGameOver
/**
 *	@class EffectGameOver
 *	@brief 游戏结束效果
 *	@date 2015.02.04
 */
public class EffectGameOver : Controller 
{
	/// <summary>
	/// 结束表现特效
	/// </summary>
	public GameObject		mOverEffect;

	/// <summary>
	/// 显示目标
	/// </summary>
	GameCarPlayer			m_Target;

	List<GameObject>		mEffectArray	= new List<GameObject>();

	/// <summary>
	/// Awakes this instance.
	/// </summary>
	void Awake() 
	{
		for (int i = 0; i < transform.childCount; i++) 
		{
			mEffectArray.Add(transform.GetChild(i).gameObject);
			mEffectArray[mEffectArray.Count - 1].SetActive(false);

			GameObject Go			= Instantiate(mOverEffect) as GameObject;
			OtherTool.FixTransformParent(mEffectArray[mEffectArray.Count - 1].transform, Go.transform);
		}
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable() 
	{
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitMainCharacter);
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable() 
	{
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitMainCharacter);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
	}

	#region EventListen
	/// <summary>
	/// Ons the listen init main character.
	/// </summary>
	/// <returns>The listen init main character.</returns>
	/// <param name="pSender">P sender.</param>
	object OnListenInitMainCharacter(object pSender) 
	{
		m_Target			= (GameCarPlayer)pSender;
		return null;
	}

	/// <summary>
	/// Ons the listen game over.
	/// </summary>
	/// <returns>The listen game over.</returns>
	/// <param name="pSender">P sender.</param>
	object OnListenGameOver(object pSender) 
	{
		if (m_Target == null) 
		{
			return null;
		}

		if (m_Target.GetCurrentLap() >= m_Target.mCurrentLimitLap) 
		{
			for (int i = 0; i < mEffectArray.Count; i++) 
			{
				mEffectArray[i].SetActive(true);
			}
		}
		return null;
	}
	#endregion
}
#endregion
