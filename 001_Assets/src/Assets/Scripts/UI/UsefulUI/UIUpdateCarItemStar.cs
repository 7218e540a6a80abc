/*
 * Shows a level as star sprites. Normal stars show up to a cap of 4, or 5 when the unit is marked
 * as the main unit, and purple stars show for the part of the level above that cap. Empty-star
 * backgrounds show for main units only.
 */
using UnityEngine;

public class UIUpdateCarItemStar : MonoBehaviour {

	public UISprite[] mStarList;
	public UISprite[] mEmptyStarList;
	public UISprite[] mPupleStarList;
	
	bool IsInit = false;

	bool m_isMainUnit = false;
	int m_maxStar;

	void Awake()
	{
		Init();
	}
	
	public void SetLevel(uint Level,bool isMainUnit = false,int maxStar = 10)
	{
		m_isMainUnit = isMainUnit;
		m_maxStar = maxStar;

		Init();
		SetStarShow(Level);
	}
	
	void Init()
	{
		IsInit = true;
		SetStarShow(0);
	}

	void SetStarShow(uint ShowCount)
	{
		uint RealShow = 4;
		if( m_isMainUnit )
			RealShow = 5;

		for(int i = 0 ; i < mStarList.Length ; i++)
		{
			if( (ShowCount > i) && (i < RealShow))
			{
				mStarList[i].gameObject.SetActive(true);
			}
			else
			{
				mStarList[i].gameObject.SetActive(false);
			}
		}

		// Example: level 7 for a main unit shows 5 normal stars and 2 purple stars.
		int pSize = (int)(ShowCount - RealShow);
		for(int i = 0 ; i < mPupleStarList.Length ; i++)
		{
			if( (pSize) > i )
			{
				mPupleStarList[i].gameObject.SetActive(true);
			}
			else
			{
				mPupleStarList[i].gameObject.SetActive(false);
			}
		}

		for(uint i = 0 ; i < mEmptyStarList.Length ; i++)
		{
			if( RealShow > i)
			{			
				// Empty backgrounds show only for indices below both the cap and m_maxStar.
				if( m_isMainUnit && (i < m_maxStar))
				{
					mEmptyStarList[i].gameObject.SetActive(true);	
				}
				else{
					mEmptyStarList[i].gameObject.SetActive(false);	
				}
			}
			else
			{
				mEmptyStarList[i].gameObject.SetActive(false);
			}
		}
	}
}
