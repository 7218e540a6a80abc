/*
 * Shows a confirmation pane that lists a car's chosen paint jobs with their costs and, on confirm,
 * either prompts the player to buy more currency or sends a paint request. ShowUI stores the
 * incoming CarPaintPaneInfo and calls initUIByInfo, which fills the labels through
 * getStringByInfo. Each getStringByInfo call adds to the diamond and gold totals that
 * ClickPaintBtn later compares with the user's balances, so those totals only match the list after
 * ShowUI has received a non-null info.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using System;

/// <summary>
/// Passed as pSender to ShowUI: the car being painted and the paint elements to apply to it.
/// </summary>
public class CarPaintPaneInfo{
	public GameCarParameter m_carInfo;
	public List<PaintRaceCarElemInfo> infoList;
}

public class UICarPaintDetailPane :  UIBase{
	/// <summary>
	/// Six labels are expected, because both layouts in initUIByInfo index up to label 5.
	/// </summary>
	public UILabel[] m_LabelList;

	public UILabel m_btnLabel;

	public UILabel m_titleLabel;
	public GameObject m_leftObj;
	public GameObject m_line;

	private List<PaintRaceCarElemInfo> m_infoList;

	private CarPaintPaneInfo m_paneInfo;

	void Start () {
		
	}

	/// <summary>
	/// Cost totals summed by getStringByInfo; initUIByInfo resets them to zero before refilling.
	/// </summary>
	private ulong diamond;
	private ulong gold;
	/// <summary>
	/// Tip callback for too few diamonds: button 0 closes this pane and opens the shop on its
	/// diamond tab.
	/// </summary>
	private void OnUITipButtonClicked2( int index , object vObj )
	{
		LogManager.Log( "点击了按钮" + index );
		if( index == 0 ){
			ClickCloseBtn();
			ShowUIInfo sinfo = new ShowUIInfo();
			sinfo.UIName = "UIShop";
			sinfo.pSender = Convert.ToUInt32( ShopType.Shop_Diamond  );
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sinfo);
		}
	}
	private void OnUITipButtonClicked1( int index , object vObj )
	{
		LogManager.Log( "点击了按钮" + index );
		if( index == 0 ){
			ClickCloseBtn();
			ShowUIInfo sinfo = new ShowUIInfo();
			sinfo.UIName = "UIShop";
			sinfo.pSender = Convert.ToUInt32( ShopType.Shop_Gold );
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sinfo);
		}
	}
	public void ClickPaintBtn(  ){
		LogManager.Log( "paint btn clicked!" );
		// Diamonds are checked before gold, so when both are short only the diamond tip appears.
		if( diamond > DataUserManager.Singleton().GetUserInfo().DiamondCount ){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
			          new UITipShowInfo(Localization.Get("COMMON_BUY",true),
			                            Localization.Get("SHOP_0",true),
			                            new string[] { Localization.Get("COMMON_BUY",true)},
			                            null,
			                            OnUITipButtonClicked2
			                            ));
			return;
		}
		if( gold > DataUserManager.Singleton().GetUserInfo().CoinCount ){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
			          new UITipShowInfo(Localization.Get("COMMON_BUY",true),
			                            Localization.Get("SHOP_21",true),
			                            new string[] { Localization.Get("COMMON_BUY",true)},
			                            null,
			                            OnUITipButtonClicked1
			                            ));
			return;
		}

		ReqPaintRaceCar info = new ReqPaintRaceCar();
		info.carId = m_paneInfo.m_carInfo.m_Data.m_UniID;
		// The element count is narrowed to ushort for the request.
		info.num = (ushort)m_paneInfo.infoList.Count;
		info.infoList = m_paneInfo.infoList;
		info.ToBin();
		SendEvent( GameEvent.WebEvent.KMSGIDX_REQ_PAINT_RACE_CAR , info );
		this.ClickCloseBtn();
	}

	public void ClickCloseBtn(  ){
		LogManager.Log( "close btn clicked!" );
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UICarPaintDetailPane");
	}

	private string getStringByInfo( PaintRaceCarElemInfo info ){
		CarPaintConfigInfo cfg = DataConfigCarPaint.Singleton().getInfoByCarIdAndPathType( m_paneInfo.m_carInfo.m_Info.TypeId , info.pos );
		string s = CarPaintHelper.getPaintName(info.pos);
		// For example, a cost of 50 with type 3 appends "50" and the currency name, and adds 50 to
		// diamond. Cost types other than 3 and 4 are shown but counted in neither total.
		s = s + "  " + cfg.Cost_Value + ShopDataManager.getCurrcyName((ResourceType)cfg.Cost_Type) ;
		if( cfg.Cost_Type == 3 ){
			diamond  += cfg.Cost_Value;
		}else if( cfg.Cost_Type == 4 ){
			gold  += cfg.Cost_Value;
		}
		return s;
	}
	private void initUIByInfo(){
		diamond = 0;
		gold = 0;
		PaintRaceCarElemInfo info;
		UILabel label;
		int index = 0;
		// With more than three entries, labels 0 to Count-1 are filled in order and the rest up to
		// 5 are cleared. The left group also moves to x=-300 and the divider line is shown. With
		// three or fewer entries, entry i goes to label 2i and label 2i+1 is cleared. For example,
		// two entries fill labels 0 and 2 and clear 1, 3, 4 and 5.
		if( m_infoList.Count > 3 ){
			for( index=0; index<m_infoList.Count; index++ ){
				info = m_infoList[index];
				label = m_LabelList[index];
				label.text = getStringByInfo( info );
			}
			for( ; index<6; index++ ){
				label = m_LabelList[index];
				label.text = string.Empty;
			}
			m_leftObj.transform.localPosition = new Vector3( -300 , 150 , 0 );
			m_line.SetActive( true );
		}else{
			m_leftObj.transform.localPosition = new Vector3( 0 , 150 , 0 );
			m_line.SetActive( false );
			for( index=0; index<m_infoList.Count; index++ ){
				info = m_infoList[index];
				label = m_LabelList[index*2];
				label.text = getStringByInfo( info );
				label = m_LabelList[index*2+1];
				label.text = string.Empty;
			}
			for( ; index<3; index++ ){
				label = m_LabelList[index*2];
				label.text = string.Empty;
				label = m_LabelList[index*2+1];
				label.text = string.Empty;
			}
		}
	}
	public override void ShowUI(object pSender)
	{
		base.ShowUI(pSender);
		m_paneInfo = pSender as CarPaintPaneInfo;
		
		// If pSender is not a CarPaintPaneInfo, the labels and totals keep their earlier values.
		if (m_paneInfo != null)
		{
			m_infoList = m_paneInfo.infoList;
			initUIByInfo();
		}
	}
	
	public override void HideUI(string Name)
	{
		base.HideUI(Name);
	}
}

public class CarPaintHelper{
	/// <summary>
	/// Maps pos values 1 to 6 to localized paint names; any other value gives an empty string.
	/// </summary>
	public static string getPaintName( int pos ){
		string name = string.Empty;
		switch( pos ){
		case 1:
			name = Localization.Get("CAR_PAINT_1_1",true);
			break;
		case 2:
			name = Localization.Get("CAR_PAINT_1_2",true);
			break;
		case 3:
			name = Localization.Get("CAR_PAINT_2",true);
			break;
		case 4:
			name = Localization.Get("CAR_PAINT_3",true);
			break;
		case 5:
			name = Localization.Get("CAR_PAINT_4",true);
			break;
		case 6:
			name = Localization.Get("CAR_PAINT_5",true);
			break;
		}
		return name;
	}
}
