/*
 * Draws the nitro HUD: the fill bar, shot count, level icons, next-nitro marker and a wheel turned
 * against the steering angle, plus the current burst's time bar.
 */
using UnityEngine;

public class UIMainGame_Component_No2 : MonoBehaviour {

	public UISprite No2Bar;
	public UISprite No2TimeBar;
	public UILabel ShootCountLabel;
	public GameObject[] mNo2LevelList;
	public GameObject NextNo2;
	public Transform Wheel;

	//氮气量, 可喷的次数, 氮气等级, 下一次氮气是否可用, 方向盘角度
	public void SetNo2Fill(float WheelAngle, int ShootCount, int No2Level, bool IsEnableNextNo2, float No2Value, float MaxNo2Value)
	{
		No2Bar.fillAmount = Mathf.Clamp01(No2Value / MaxNo2Value);
		ShootCountLabel.text = ShootCount.ToString();
		for (int i = 0; i < mNo2LevelList.Length; i++)
		{
			// With No2Level 2, icons 0 and 1 show and the rest hide.
			mNo2LevelList[i].SetActive(i < No2Level);
		}
		NextNo2.SetActive(IsEnableNextNo2);
		Wheel.localEulerAngles = new Vector3(0, 0, -WheelAngle);
	}

	//本次氮气剩下的时间
	public void SetNo2Time(float TimePercent)
	{
		No2TimeBar.fillAmount = Mathf.Clamp01(TimePercent);
	}
}
