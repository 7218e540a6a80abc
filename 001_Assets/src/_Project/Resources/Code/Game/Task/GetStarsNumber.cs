/*
 * Scores a finished race from 0 to 5 stars in main type 0 levels by comparing fire, speed, crash
 * and rank with the level's five thresholds; other main types always get 5.
 */
using UnityEngine;

/// <summary>
/// Get stars number.
/// </summary>
public class GetStarsNumber
{
	public uint[] StarsContent_Value;
	
	void Start () {
	}
	//星星计算方法
	public int GetStarsCount(uint iID,byte fire,ushort speed,ushort crash,byte rank)
	{
        int StarsCount = 0;
		uint mainType = GameSceneManager.Singleton().mCurrentLevel.m_MainType;
		LogManager.Log("mainType = "+mainType);
        if (mainType == 0)
        {
            LevelDataInfo tmp_Info = DataConfigLevel.Singleton().GetLevelInfoByID(iID);
            uint[] tmp_ReachValue = tmp_Info.StarsContent_Value;
			LogManager.Log("达成标准： 喷火"+tmp_ReachValue[0]+", 极速"+tmp_ReachValue[1]+", 碰撞"+tmp_ReachValue[2]+", 前"+tmp_ReachValue[3]+"名, 第"+tmp_ReachValue[4]);
            LogManager.Log("实际值： 喷火" + fire + ", 极速" + speed + ", 碰撞" + crash + ", 第" + rank + "名");
            // Fire and speed must reach their thresholds, while crash and rank must not exceed
            // theirs; thresholds 3, 200, 2, 3, 1 with fire 4, speed 180, crash 1 and rank 2 give 3
            // stars.
            if (tmp_ReachValue[0] <= fire)
            {
				LogManager.Log("喷火达成");
                StarsCount++;
            }
            if (tmp_ReachValue[1] <=speed)
            {
				LogManager.Log("极速达成");
                StarsCount++;
            }
            if (tmp_ReachValue[2] >=crash)
            {
				LogManager.Log("碰撞达成");
                StarsCount++;
            }
            if (tmp_ReachValue[3] >= rank)
            {
				LogManager.Log("前三达成");
                StarsCount++;
            }
            if (tmp_ReachValue[4] >=rank)
            {
				LogManager.Log("第一达成");
                StarsCount++;
            }
			LogManager.Log("获得星："+StarsCount);
        }
		else
		{
			StarsCount = 5;
		}
        return StarsCount;
	}
}
