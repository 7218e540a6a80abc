/*
 * Shows the current lap as n/total.
 */
using UnityEngine;

public class UIMainGame_Component_Lap : MonoBehaviour {

	public UILabel LapLabel;
	private int mLapCount = 1;

	public void InitWithLapCount(int LapCount)
	{
		mLapCount = LapCount;
		LapLabel.text = "1/" + mLapCount;
	}

	//跑过的距离和全程的距离 (一圈的距离 x 圈数): 第几圈
	public void SetRankValue(float Distance, float RaceDistance)
	{
		// With 3 laps over 3000, distance 1500 gives 1+1 = lap 2; distance 3000 gives 4, which is
		// clamped to 3.
		int tLap = RaceDistance > 0 ? (int)(Distance * mLapCount / RaceDistance) + 1 : 1;
		LapLabel.text = Mathf.Clamp(tLap, 1, mLapCount) + "/" + mLapCount;
	}
}
