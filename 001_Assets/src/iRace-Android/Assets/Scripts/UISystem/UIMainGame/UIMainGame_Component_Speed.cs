/*
 * Turns car speed into the fill of a sprite bar as (CurrentSpeed - 1) / MaxSpeed, clamped to 0–1;
 * with MaxSpeed 200, a speed of 101 fills half the bar.
 */
using UnityEngine;

public class UIMainGame_Component_Speed : MonoBehaviour {

	public UISprite SpeedBar;
	public GameObject[] mSpeedBarList;
	public float[] SpeedRange;

	public void SetSpeed(float CurrentSpeed,float MaxSpeed,float LimitSpeed,int No2Level)
	{
		SetSpeedShow((CurrentSpeed-1)/MaxSpeed);
		
	}

	private void SetSpeedShow(float TargetSpeed){

		SpeedBar.fillAmount = Mathf.Clamp01(TargetSpeed);

	}
}
