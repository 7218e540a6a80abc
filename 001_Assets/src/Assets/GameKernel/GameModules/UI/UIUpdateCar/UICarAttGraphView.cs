/*
 * Draws a five-axis radar chart of a car's attributes. Awake fills the full-length tip of each
 * axis, so it must run before setCarInfo. setCarInfo then fills each label, scales each axis tip
 * by a percentage to place its point sprite, and has showGraph stretch and rotate one line sprite
 * from each point to the next, closing the shape back at point 0. setVisible plays the child alpha
 * tween forward or in reverse, and restarts the scale tween only when shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICarAttGraphView : MonoBehaviour {
	public UILabel[] m_labelList;

	public UISprite[] m_pointList;

	public UISprite[] m_lineList;

	/// <summary>
	/// Point positions at 100% for each axis, in label order: top, then clockwise round the
	/// pentagon.
	/// </summary>
	private List<Vector2> maxPosList = new List<Vector2>();

	private List<Vector3> posList;

	private Color color = new Color(1f,1f,1f);

	private bool isShow;

	private GameCarParameter m_carInfo;

	public TweenScale_Extern m_scaleEff;

	void Awake () {
		Vector2 pos = new Vector2( 0, 125 ); 
		maxPosList.Add(pos);
		
		pos = new Vector2( 133, 29 ); 
		maxPosList.Add(pos);

		pos = new Vector2( 84, -127 ); 
		maxPosList.Add(pos);
		
		pos = new Vector2( -84, -127 ); 
		maxPosList.Add(pos);
		
		pos = new Vector2( -133, 29 ); 
		maxPosList.Add(pos);

		posList = new List<Vector3>();
	}

	void Start () {
	
	}

	public void setVisible( bool b ){
		TweenAlpha_Extern temp = gameObject.GetComponentInChildren<TweenAlpha_Extern>();
		isShow = b;
		if( b ){
			temp.enabled = true;
			temp.PlayForward();
		}else{
			temp.enabled = true;
			temp.PlayReverse();
		}
		if( isShow ){
			m_scaleEff.enabled = true;
			m_scaleEff.ResetToBeginning();
			m_scaleEff.PlayForward();
		}
	}

	public void setCarInfo( GameCarParameter carInfo  ){
		m_carInfo = carInfo;
		initPosList();
	}

	private void initPosList(){
		posList.Clear();
		Vector3 pos;
		//氮气恢复
		UILabel label = m_labelList[0];
		// Each label puts the raw value in place of the "XX" in its localized text, while the
		// point uses a separate percentage getter.
		label.text = Localization.Get("PART_44",true).Replace("XX" , m_carInfo.m_Info.N2O_Recover.ToString());
		pos = getAttPos( m_carInfo.GetUINo2RecoverPercent() ,0 );
		posList.Add(pos);
		
		//漂移
		label = m_labelList[1];
		// The value shown is 200 minus the two rotate decay values.
		label.text = Localization.Get("PART_45",true).Replace("XX" , (200.0f - m_carInfo.mMaxDriftRotateDecay
			- m_carInfo.mMaxNormalRotateDecay).ToString());
		pos = getAttPos( m_carInfo.GetUIMaxDecayPercent() ,1);
		posList.Add(pos);
		
		//普氮
		label = m_labelList[2];
		label.text = Localization.Get("PART_46",true).Replace("XX" , ((int)m_carInfo.GetNo2MaxSpeed(1)).ToString());
		pos = getAttPos( m_carInfo.GetUINo2MaxSpeedPercent(1) ,2 );
		posList.Add(pos);
		
		//急速
		label = m_labelList[3];
		label.text = Localization.Get("PART_47",true).Replace("XX" ,((int)m_carInfo.GetNo2MaxSpeed(2)).ToString());
		pos = getAttPos( m_carInfo.GetUINo2MaxSpeedPercent(2), 3    );
		posList.Add(pos);
		
		//超级
		label = m_labelList[4];
		label.text = Localization.Get("PART_48",true).Replace("XX" ,((int)m_carInfo.GetNo2MaxSpeed(3)).ToString());
		pos = getAttPos( m_carInfo.GetUINo2MaxSpeedPercent( 3 ) , 4  );
		posList.Add(pos);

		showGraph();
	}

	private Vector3 getAttPos( float percent , int index ){
		Vector2 max = maxPosList[index];
		// Both coordinates scale by percent: 0.5 on axis 1 gives (66.5, 14.5), and 0 puts the
		// point at the centre.
		Vector3 pos = new Vector3( max.x*percent , max.y*percent , 0 );
		UISprite temp = m_pointList[index];
		temp.transform.localPosition = pos;
		return pos;
	}

	private void showGraph(){
		{
			Vector3 startPos;
			Vector3 endPos;
			UISprite line;

			float m;
			float hudu;
			for( int index=0; index<5; index++ ){
				line = m_lineList[index];
				startPos = posList[index];
				// The last index wraps to point 0, which closes the pentagon. The loop expects
				// five entries in both m_lineList and posList.
				if (index < (posList.Count-1) )
				{
					endPos = posList[index+1];
				}
				else
				{
					endPos = posList[0];	
				}
				
				line.transform.localPosition = startPos;
				// Each line sprite is anchored at the start point and given the truncated distance
				// as its width.
				m =  Mathf.Sqrt( Mathf.Pow(endPos.x - startPos.x , 2 ) + Mathf.Pow(endPos.y - startPos.y,2) );
				line.width = (int)m;
				// Asin only covers -90 to 90 degrees, so these branches pick the quadrant.
				// Example: start (0,125) and end (133,29) give dy -96, m ≈ 164 and an angle of
				// about -35.8 degrees.
				if( endPos.y >  startPos.y ){
					if( endPos.x > startPos.x ){
						hudu = Mathf.Rad2Deg *  Mathf.Asin( ( endPos.y-startPos.y )/m );
					}else{
						hudu = 180 - Mathf.Rad2Deg *  Mathf.Asin( ( endPos.y-startPos.y )/m );
					}
				}else {
					if( endPos.x > startPos.x ){
						hudu =  - Mathf.Rad2Deg *  Mathf.Asin( Mathf.Abs(endPos.y-startPos.y) /m );
					}else{
						hudu =  - 180 + Mathf.Rad2Deg *  Mathf.Asin( Mathf.Abs(endPos.y-startPos.y) /m );
					}
				}
				// Rotate is relative, so the rotation is reset first. Without the reset, angles
				// would build up on each setCarInfo.
				line.transform.localRotation =Quaternion.identity;
				line.transform.Rotate( new Vector3( 0 , 0 ,hudu ) );
				
			}
		}
		if( isShow ){
			m_scaleEff.enabled = true;
			m_scaleEff.ResetToBeginning();
			m_scaleEff.PlayForward();
		}
	}

	public void effEnd(){
		m_scaleEff.enabled = false;
	}
}
