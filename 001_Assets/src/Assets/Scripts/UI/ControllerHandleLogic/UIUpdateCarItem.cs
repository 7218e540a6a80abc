/*
 * Drives one slot of the car upgrade screen, set up in one of three modes: a main unit, a sub-unit
 * slot, or a paint option. Each InitWithFather call first clears the previous mode's fields, then
 * keeps the parent interface and slot index and fills both labels and icons. ClickItem later
 * infers the mode from which fields are set and forwards the click to that parent with matching
 * flags.
 */
using UnityEngine;

public class UIUpdateCarItem :Controller {

	public UILabel m_NameLabel;
	public UILabel m_NameLabel_2;
	public UITexture m_Icon;
	public UITexture m_Icon_2;

	UIUpdateCarInterface m_Father = null;
	[HideInInspector]
	public GameCarMainUnit m_Info = null;
	[HideInInspector]
	public DataConfigMainUnitInfo m_Config = null;
	[HideInInspector]
	public uint m_Pos = 0;
	
	[HideInInspector]
	public GameCarSubUnit m_subUnitInfo = null;
	[HideInInspector]
	public SubUnitConfigInfo m_subUnitConfig = null;
	[HideInInspector]
	public ItemConfigInfo m_subUnitItemConfig = null;

	/// <summary>
	/// Filled as a side effect of isOpen and read by getLockTip, so the level tip is only filled in
	/// after isOpen has run for this slot.
	/// </summary>
	DataConfigMainUnitInfo mainUnitConfig = null;
	int openLv = 0;

	public void ClickItem()
	{
		// The mode comes from the fields the last Init call set: main-unit config first, then
		// sub-unit info, otherwise paint.
		if( m_Config != null)
		{
			m_Father.ClickItem(this);
		}
		else if( m_subUnitInfo != null)
		{
			// A locked sub-unit slot sets the fourth flag and an open one the third; the parent
			// decides what each flag means.
			if( isOpen() == false )
			{
				m_Father.ClickItem(this,false,false,true);
			}
			else
			{
				m_Father.ClickItem(this,false,true,false);
			}
		}
		else
		{	
			m_Father.ClickItem(this,false,false,false,false,true);
		}

		// The button id is the base unit-button id offset by slot, e.g. slot 3 gives UnitBtn + 3.
		gameObject.GetComponent<UIButtonMessage>().ButtonID = ButtonID.UIUpdateCar.UnitBtn + m_Pos;
	}

	public string getLockTip()
	{
		string rString = string.Empty;
		
		// Uses the generic tip when the car has this slot closed or no unlocking main unit is
		// cached; otherwise it fills in the unit name and the required level.
		if( int.Parse( m_Father.currentCar.m_Info.SubUnit_OpenArr[(int)m_Pos]) == 0 || mainUnitConfig == null)
		{
			rString = Localization.Get("PART_41");
			rString = rString.Replace("XX",getPartName());
		}
		else
		{
			rString = Localization.Get("PART_39");
			rString = rString.Replace("XX",mainUnitConfig.UnitName);
			rString = rString.Replace("YY",openLv.ToString());
			rString = getPartName() + rString ;
		}
		
		return rString;
	}
	public string getNoneSubUnitTip()
	{
		string rString = Localization.Get("PART_40");
		rString = rString.Replace("XX",getPartName());
		
		return rString;
	}

	void initInfo()
	{
		// mainUnitConfig and openLv are not reset here, so they keep the last values isOpen
		// computed.
		m_Info = null;
		m_Config = null;
		m_subUnitInfo = null;
		m_subUnitConfig = null;
		m_subUnitItemConfig = null;
	}
	
	public void InitWithFather(UIUpdateCarInterface Father,uint Pos,GameCarMainUnit Info ){

		initInfo();
		m_Father = Father;
		m_Info = Info;
		m_Pos = Pos;
		// m_Config is used right after this, so the main unit id needs a config entry.
		m_Config = DataConfigMainUnit.Singleton().getMainUnitConfigInfo(Info.m_ID);

		m_NameLabel.text = m_Config.UnitName;
		m_NameLabel_2.text = m_Config.UnitName;
		// Icon names are built from the slot, e.g. slot 2 loads main_1_2 for m_Icon and main_2 for
		// m_Icon_2.
		m_Icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("main_1_" + m_Pos);
		m_Icon.MakePixelPerfect ();
		m_Icon_2.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("main_" + m_Pos);
		m_Icon_2.MakePixelPerfect ();
	}

	public void InitWithFatherSubUnit(UIUpdateCarInterface Father,uint Pos,GameCarSubUnit Info)
	{		
		initInfo();
		m_Father = Father;
		m_subUnitInfo = Info;
		m_Pos = Pos;
		m_subUnitConfig = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(Info.m_ItemID);
		m_subUnitItemConfig = DataConfigItem.Singleton().getItemConfigInfo(Info.m_ItemID);

		m_NameLabel.text = getPartName();
		m_NameLabel_2.text = getPartName();
		
		//没解锁
		if( isOpen ()==false)
		{
			// A locked slot shows only the lock icon and clears the second texture.
			m_Icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("lock");
			m_Icon.MakePixelPerfect ();
			m_Icon_2.mainTexture = null;
		}
		else
		{
			if( m_subUnitItemConfig == null)
			{
				// An open slot with no item config is treated as empty and shows the plus icon.
				m_Icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("plus");
				m_Icon.MakePixelPerfect ();
				m_Icon_2.mainTexture = null;
			}
			else
			{
				m_Icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("sub_1_" + m_Pos);
				m_Icon.MakePixelPerfect ();
				m_Icon_2.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("sub_" + m_Pos);
				m_Icon_2.MakePixelPerfect ();
			}
		}
	}

	public bool isOpen()
	{
		// SubUnit_OpenArr holds one string per slot, parsed as an int; zero means this car has the
		// slot closed.
		if( int.Parse( m_Father.currentCar.m_Info.SubUnit_OpenArr[(int)m_Pos]) == 0)
		{
			return false;
		}
		else
		{
			if( m_Father.currentCar.m_Info.SubUnit_Path_Unlock_List.Count < 1)
				return false;

			// Element 1 is a one-based index into the car's main units and element 2 the level
			// that unit must reach, e.g. "2" and "5" check the second main unit against level 5,
			// so at level 4 the slot stays locked.
			string[] path_Unlock = m_Father.currentCar.m_Info.SubUnit_Path_Unlock_List[(int)m_Pos];
			mainUnitConfig = DataConfigMainUnit.Singleton().getMainUnitConfigInfo( m_Father.currentCar.m_Data.m_MainUnit[int.Parse(path_Unlock[1])-1].m_ID );
			openLv = int.Parse(path_Unlock[2]);
			
			return mainUnitConfig.Level >= openLv ;
		}
	}

	string getPartName()
	{
		string rString = string.Empty;
		
		// Slots 0 to 4 map to SUB_UNIT_1 to SUB_UNIT_5; any other slot gives an empty name.
		switch (m_Pos) 
		{
		case 0:
			rString = Localization.Get("SUB_UNIT_1");
			break;
		case 1:
			rString = Localization.Get("SUB_UNIT_2");
			break;
		case 2:
			rString = Localization.Get("SUB_UNIT_3");
			break;
		case 3:
			rString = Localization.Get("SUB_UNIT_4");
			break;
		case 4:
			rString = Localization.Get("SUB_UNIT_5");
			break;	
		default:
			break;
		}
		
		return rString;
	}
	
	/// <summary>
	/// Paint mode leaves all info fields null, and that is how ClickItem recognises it.
	/// </summary>
	public void InitWithFatherPaint(UIUpdateCarInterface Father,uint Pos)
	{		
		initInfo();
		m_Father = Father;
		m_Pos = Pos;
		
		m_NameLabel.text = getPaintName();
		m_NameLabel_2.text = getPaintName();
		
		m_Icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("paint_1_" + m_Pos);
		m_Icon.MakePixelPerfect ();

		m_Icon_2.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex("paint_" + m_Pos);
		m_Icon_2.MakePixelPerfect ();
	}

	string getPaintName()
	{
		string rString = string.Empty;
		
		// Same slot-to-key mapping as getPartName, using CAR_PAINT_1 to CAR_PAINT_5.
		switch (m_Pos) 
		{
		case 0:
			rString = Localization.Get("CAR_PAINT_1");
			break;
		case 1:
			rString = Localization.Get("CAR_PAINT_2");
			break;
		case 2:
			rString = Localization.Get("CAR_PAINT_3");
			break;
		case 3:
			rString = Localization.Get("CAR_PAINT_4");
			break;
		case 4:
			rString = Localization.Get("CAR_PAINT_5");
			break;	
		default:
			break;
		}
		
		return rString;
	}

}
