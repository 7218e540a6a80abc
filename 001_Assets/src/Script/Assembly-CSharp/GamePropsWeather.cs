/*
 * Turns a trigger hit into a fight event that enables or disables the weather effect, according to
 * IsEnable; the trigger itself is ignored.
 */
using UnityEngine;

public class GamePropsWeather : Controller 
{

    public bool IsEnable;
	public void HitTrigger(GamePropsTrigger Target)
	{
        if (IsEnable)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_WEATHER_EFFECT);
        }
        else 
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_DISABLE_WEATHER_EFFECT);
        }
	}

}
