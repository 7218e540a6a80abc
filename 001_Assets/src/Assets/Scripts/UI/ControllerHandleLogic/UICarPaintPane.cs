/*
 * Drives a two-column car paint picker. RefreshCarPaintPanel loads the options for the selected
 * slot into a left and a right UICarPaintListView, and both views send item clicks to
 * clickItemBack and page changes to setBtnsShow. Each pending choice is one PaintRaceCarElemInfo
 * per paint position in m_changeList; getElem creates it on first access from the car's current
 * paint data, and later edits change it in place. Choices are packed as TypeId * 100000 + pos *
 * 1000 + id and read back with % 1000. clickPaintBtn keeps only the entries that differ from the
 * car's stored paint and passes them to UICarPaintDetailPane.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zenvodor.protocol;
using c2ss = zenvodor.protocol.c2ss;
using ss2c = zenvodor.protocol.ss2c;

public class UICarPaintPane : Controller {
	public UILabel m_leftTitle;
	public UILabel m_rightTitle;
	public UICarPaintListView m_leftView;
	public UICarPaintListView m_rightView;
	public GameObject m_upBtn;
	public GameObject m_downBtn;

	GameCarParameter m_carInfo;
	uint m_pos;
	CarPaintConfigInfo m_paintConfig_1,m_paintConfig_2;

	ss2c.SRaceCarColorGroup colorInfo;

	/// <summary>
	/// Pending edits, at most one per paint position, because getElem returns an existing entry
	/// before it adds one; the list survives refreshes until clearChangeList empties it.
	/// </summary>
	List<c2ss.PaintRaceCarElemInfo> m_changeList = new List<c2ss.PaintRaceCarElemInfo>();

	// Use this for initialization
	void Awake () {
		// Both views share the same click and page callbacks, and the Alin_Type set here is how
		// clickItemBack tells which column sent a click.
		m_leftView.callBackFun = clickItemBack;
		m_leftView.PageBackFun = setBtnsShow;
		m_leftView.m_alin_type = Alin_Type.Alin_Type_Left;
		m_rightView.callBackFun = clickItemBack;
		m_rightView.PageBackFun = setBtnsShow;
		m_rightView.m_alin_type = Alin_Type.Alin_Type_Right;

	}
	
	void Start () {
	}

	object setBtnsShow(object type = null)
	{
		// Down shows while either column still has a later page, and up shows while either is past
		// its first page, so the two columns page together even when their page counts differ.
		bool show = m_leftView.currentPage < m_leftView.gridCount-1 || m_rightView.currentPage < (m_rightView.gridCount - 1);
		
		m_downBtn.SetActive (show);
		
		show = m_leftView.currentPage > 0 || m_rightView.currentPage > 0;
		
		m_upBtn.SetActive (show);
		return null;
	}

	public void clickUpBtn()
	{
		LogManager.Log("up btn clicked!");
		// Both columns step together, and pageOn does nothing for a column already at its limit.
		m_leftView.pageOn(false);
		m_rightView.pageOn(false);
		setBtnsShow();
	}

	public void clickDownBtn()
	{
		LogManager.Log("down btn clicked!");
		m_leftView.pageOn(true);
		m_rightView.pageOn(true);
		setBtnsShow();
	}

	public void clearChangeList()
	{
		m_changeList.Clear();
	}


	/// <summary>
	/// Pos 0 shows two color lists for paths 1 and 2. Any other Pos shows graphics on the left and
	/// colors on the right, both from the config for path Pos + 2. Preselected ids come through
	/// getElem, so a pending edit in m_changeList wins over the car's stored paint.
	/// </summary>
	public void RefreshCarPaintPanel(GameCarParameter carInfo, uint Pos)
	{
		m_carInfo = carInfo;
		m_pos = Pos;
		c2ss.PaintRaceCarElemInfo elem;
		System.Collections.ArrayList list_1;
		System.Collections.ArrayList list_2;
		int type = 0;
		uint selectedId_left = 0;
		uint selectedId_right = 0;
		if (Pos == 0) 
		{
			// Type 1 makes the left view build color grids and type 2 makes it build texture
			// grids; the right view always gets type 1.
			type = 1;
			m_paintConfig_1 = DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(m_carInfo.m_Info.TypeId, Pos + 1);
			m_paintConfig_2 = DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(m_carInfo.m_Info.TypeId, Pos + 2);
			list_1 = getColorInfoList(m_paintConfig_1.Body_RGB_list);
			list_2 = getColorInfoList(m_paintConfig_2.Body_RGB_list);
			colorInfo = m_carInfo.m_Data.getPaintInfo((int)(Pos+1));
			elem = getElem(Alin_Type.Alin_Type_Left);
			// % 1000 strips the TypeId and position parts of the packed index, and a stored 0
			// stays 0.
			selectedId_left = elem.color_rule_idx % 1000;
			elem = getElem(Alin_Type.Alin_Type_Right);
			selectedId_right = elem.color_rule_idx % 1000;
			m_leftTitle.text = CarPaintHelper.getPaintName((int)(Pos+1));
			m_rightTitle.text = CarPaintHelper.getPaintName((int)(Pos+2));
		} 
		else 
		{
			type = 2;
			// One config serves both columns here: its Graph_ID_list fills the left column and its
			// Graph_RGB_list fills the right.
			m_paintConfig_1 = m_paintConfig_2 = DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType(m_carInfo.m_Info.TypeId, Pos + 2);
			list_1 = getGraphInfolist(m_paintConfig_1.Graph_ID_list);
			list_2 = getColorInfoList(m_paintConfig_2.Graph_RGB_list);
			colorInfo = m_carInfo.m_Data.getPaintInfo((int)(Pos + 2));
			elem = getElem(Alin_Type.Alin_Type_Left);
			selectedId_left = elem.decals_rule_idx % 1000;
			elem = getElem(Alin_Type.Alin_Type_Right);
			selectedId_right = elem.color_rule_idx % 1000;
			m_leftTitle.text = CarPaintHelper.getPaintName((int)(Pos+2));
			m_rightTitle.text = Localization.Get("PART_42");
		}
		m_leftView.setInfo(list_1,true,type,selectedId_left);
		m_rightView.setInfo(list_2,false,1,selectedId_right);
		setBtnsShow ();
	}

	/// <summary>
	/// Parses each entry as a uint color id and keeps only the ids the color config returns info
	/// for, so unknown ids are skipped; a non-numeric entry makes uint.Parse throw.
	/// </summary>
	System.Collections.ArrayList getColorInfoList(string[] arr)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		CarColorConfigInfo info;
		uint temp;
		for (int i = 0; i < arr.Length; i++) 
		{
			temp = uint.Parse(arr[i]);
			info = DataConfigCarPaintColor.Singleton().getConfigInfo(temp);
			if(info != null)
			{
				list.Add(info);
			}
		}
		return list;
	}
	System.Collections.ArrayList getGraphInfolist(string[] arr)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		uint num;
		uint num1;
		uint num2;
		byte flag;
		CarGraphConfigInfo info;
		for (int i = 0; i < arr.Length; i++) 
		{
			num = uint.Parse(arr[i]);
			// Each graph id maps to one bit of the user's decal flag bytes. Id 13 gives byte 13 /
			// 8 = 1 and mask 2^(13 % 8) = 32. The graph is listed only if that bit is set and its
			// config exists.
			num1 = num / 8;
			num2 = num % 8;
			num2 = (uint)(System.Math.Pow(2, num2));
			flag = DataUserManager.Singleton ().GetUserInfo ().decalsFlagData.flagList [num1];
			if ((flag & num2) > 0) 
			{
				info = dataConfigCarPaintGraph.Singleton().getConfigInfo(uint.Parse(arr[i]));
				if(info != null)
				{
					list.Add(info);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the pending entry for the column's position. If there is none, it builds one from
	/// the car's current paint and appends it to m_changeList, so later edits to the returned
	/// object change the list directly.
	/// </summary>
	c2ss.PaintRaceCarElemInfo getElem(Alin_Type type = Alin_Type.Alin_Type_Left)
	{
		uint pos = getPos(type);
		c2ss.PaintRaceCarElemInfo info;
		for (int i = 0; i < m_changeList.Count; i++) 
		{
			info = m_changeList[i] as c2ss.PaintRaceCarElemInfo;
			if(info.pos == pos)
			{
				return info;
			}
		}
		ss2c.SRaceCarColorGroup colorInfo = m_carInfo.m_Data.getPaintInfo((int)pos);
		info = new c2ss.PaintRaceCarElemInfo ();
		info.pos = (byte)pos;
		// Positions 1 and 2 hold only a color, taken from color_1 and color_2 respectively.
		// Positions 3 and above keep the graph in color_1 and its color in color_2. A zero value
		// stays 0 and is not packed. Example: TypeId 12, pos 3 and color_2 7 give 1203007.
		if (pos < 3) 
		{
			if(pos == 1)
			{
				if(colorInfo.color_1 >0)
				{
					info.color_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + colorInfo.color_1;
				}
				else
				{
					info.color_rule_idx = 0;
				}
			}
			else
			{
				if(colorInfo.color_2 >0)
				{
					info.color_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + colorInfo.color_2;
				}
				else
				{
					info.color_rule_idx = 0;
				}
			}
			info.decals_rule_idx = 0;
		} 
		else 
		{
			if(colorInfo.color_1 > 0)
			{
				info.decals_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + colorInfo.color_1;
			}
			else
			{
				info.decals_rule_idx = 0;
			}
			if(colorInfo.color_2 >0)
			{
				info.color_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + colorInfo.color_2;
			}
			else
			{
				info.color_rule_idx = 0;
			}
		}
		m_changeList.Add (info);
		return info;
	}

	/// <summary>
	/// Maps slot m_pos and the column to a paint position. Slot 0 gives 1 for the left column and 2
	/// for the right. Slots 1 to 4 give 3 to 6 for both columns, and any other slot gives 0.
	/// </summary>
	uint getPos(Alin_Type type = Alin_Type.Alin_Type_Left)
	{
		uint pos = 0;
		switch (m_pos)
		{
		case 0:{
			if(type == Alin_Type.Alin_Type_Left)
			{
				pos = 1;
			}
			else
			{
				pos = 2;
			}
		}
			break;
		case 1:{pos = 3;}
			break;
		case 2:{pos = 4;}
			break;
		case 3:{pos = 5;}
			break;
		case 4:{pos = 6;}
			break;
		default:
			break;
		}
		return pos;
	}

	public void clickPaintBtn()
	{
		LogManager.Log ("paint btn clicked!");
		CarPaintPaneInfo info = new CarPaintPaneInfo ();
		info.m_carInfo = m_carInfo;
		info.infoList = getChangedList ();
		// When nothing has changed, a hint is shown and the detail pane is not opened.
		if (info.infoList.Count <= 0) 
		{
			SendEvent (GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo( Localization.Get("UITIP_HINT"),Localization.Get("UITIP_CAR_PAINT_NO_CHANGE_TIPS"),new string[]{Localization.Get("UITIP_SUBMIT")},null,null,null,true,true));	
			return;
		}
		ShowUIInfo uiInfo = new ShowUIInfo ();
		uiInfo.UIName = "UICarPaintDetailPane";
		uiInfo.pSender = info;
		SendEvent (GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
	}

	/// <summary>
	/// Compares each pending entry with the car's stored paint using only the low three digits, so
	/// an entry that was changed and then set back to its stored value is dropped.
	/// </summary>
	List<c2ss.PaintRaceCarElemInfo> getChangedList()
	{
		List<c2ss.PaintRaceCarElemInfo> list = new List<c2ss.PaintRaceCarElemInfo> ();
		c2ss.PaintRaceCarElemInfo info;
		ss2c.SRaceCarColorGroup group;
		for (int i = 0; i < m_changeList.Count; i++) 
		{
			info = m_changeList[i];
			group = m_carInfo.m_Data.getPaintInfo(info.pos);
			if(info.pos<3)
			{
				if(info.pos == 1)
				{
					if( (info.color_rule_idx % 1000) != group.color_1)
					{
						list.Add(info);
					}
				}
				else
				{
					if( (info.color_rule_idx % 1000) != group.color_2)
					{
						list.Add(info);
					}
				}
			}
			else
			{
				// For graph positions, a change to either the color or the graph counts as a
				// change.
				if((info.color_rule_idx % 1000) != group.color_2 || (info.decals_rule_idx % 1000) != group.color_1)
				{
					list.Add(info);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Handles a click from either column. It updates the matching field of the pending entry,
	/// marks the selection in that view and applies it to the car preview at once.
	/// </summary>
	object clickItemBack(object type)
	{
		CallBackInfo info = type as CallBackInfo;
		if (info != null) 
		{
			uint pos = getPos(info.m_type);
			c2ss.PaintRaceCarElemInfo elem = getElem(info.m_type);
			if(m_pos == 0)//body
			{
				if(info.m_type == Alin_Type.Alin_Type_Left)
				{
					elem.color_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + info.m_id;
					// In body mode a color click also clears the graph part.
					elem.decals_rule_idx = 0;
					m_leftView.setSelectID(info.m_id);
					UICarPort.Singleton().GetCurrentCar().mCarPlant.SetTattooWithPos((int)pos,info.m_id,0);
				}
				else
				{
					elem.color_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + info.m_id;
					elem.decals_rule_idx = 0;
					m_rightView.setSelectID(info.m_id);
					UICarPort.Singleton().GetCurrentCar().mCarPlant.SetTattooWithPos((int)pos,info.m_id,0);
				}
				
			}
			else//主题
			{
				if(info.m_type == Alin_Type.Alin_Type_Left)
				{
					elem.decals_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + info.m_id;
					m_leftView.setSelectID(info.m_id);
				}
				else
				{
					elem.color_rule_idx = m_carInfo.m_Info.TypeId * 100000 + pos * 1000 + info.m_id;
					m_rightView.setSelectID(info.m_id);
				}
				// The preview gets both the current color id and the current graph id for the
				// position, so changing one keeps the other as picked.
				UICarPort.Singleton().GetCurrentCar().mCarPlant.SetTattooWithPos((int)pos,(elem.color_rule_idx % 1000),(elem.decals_rule_idx % 1000));
			}
		}
		return null;
	}
}

/// <summary>
/// Click payload from the grids: the column that sent it and the chosen item's id.
/// </summary>
public class CallBackInfo
{
	public Alin_Type m_type;
	public uint m_id;
}
