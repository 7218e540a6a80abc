/*
 * Handles the Tencent pay-result event. A result that needs re-login, or any outcome other than
 * success, removes the current charge bill record and shows a tip. A success is reported through
 * IxvoNoThirdParty. The handler is registered in OnEnable and removed in OnDisable, so results are
 * only handled while the component is enabled. Singleton returns the instance that Awake stores,
 * so it is null until Awake has run.
 */
using UnityEngine;

	
/// <summary>
/// 支付
/// </summary>
public class TencentPayMgr:Controller {

	public static TencentPayMgr m_Instance;

	public static TencentPayMgr Singleton (){
		return m_Instance;
	}
	
	private void Awake () {

		m_Instance = this;
	}

	void OnEnable () {
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REP_Pay, OnHandleTencetRepPay);
	}
	
	void OnDisable () {
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REP_Pay, OnHandleTencetRepPay);
	}
	

	/// <summary>
	/// The re-login check comes before the result code, so a re-login result never reaches the
	/// switch and never sends BUY_RMB_END.
	/// </summary>
	object OnHandleTencetRepPay (object arg) {

		TencentPayResult vResult = arg as TencentPayResult;
		if (vResult.m_NeedReLogin) {	// 重登
			ShopDataManager.removeCurChargeBillRacord();
			// Two buttons, submit and cancel, with OnTipClickAuth as the click callback; the
			// charge record is already gone when the tip appears.
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),Localization.Get("TENCENT_6",true)
			                                                                                  ,new string[]{Localization.Get("UITIP_SUBMIT",true),Localization.Get("UITIP_CANCEL",true)},null,OnTipClickAuth,null,true,true));
		} else {
			switch (vResult.m_PayResult) {				
			case PayResult.PAYRESULT_SUCC :
				// Only the success case keeps the charge bill record, passing m_SaveNum and false
				// to the server notice request.
				IxvoNoThirdParty.Singleton().ReqTencentPayNoticeServer(vResult.m_SaveNum, false);
				break;
			case PayResult.PAYRESULT_CANCEL :
				ShopDataManager.removeCurChargeBillRacord();
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),Localization.Get("TENCENT_8",true)
				                                                                                  ,new string[]{Localization.Get("UITIP_OK",true)},null,null,null,true,true));
				break;
			case PayResult.PAYRESULT_PARAMERROR :
				ShopDataManager.removeCurChargeBillRacord();
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),Localization.Get("TENCENT_9",true)
				                                                                                  ,new string[]{Localization.Get("UITIP_OK",true)},null,null,null,true,true));
				break;
			case PayResult.PAYRESULT_ERROR :
				ShopDataManager.removeCurChargeBillRacord();
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),Localization.Get("TENCENT_10",true)
				                                                                                  ,new string[]{Localization.Get("UITIP_OK",true)},null,null,null,true,true));
				break;

			// Unknown result codes are handled exactly like PAYRESULT_ERROR, with the same
			// TENCENT_10 text and a single OK button.
			default :
				ShopDataManager.removeCurChargeBillRacord();
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),Localization.Get("TENCENT_10",true)
				                                                                                  ,new string[]{Localization.Get("UITIP_OK",true)},null,null,null,true,true));
				break;
			}
			// Sent once after every switch branch, success included, so the shop can end its
			// purchase state whatever the outcome.
			SendEvent (GameEvent.EventShop.BUY_RMB_END, null);
		}
		return null;
	}

	/// <summary>
	/// Index 0 is the first button, the submit label; cancel (index 1) or any other index does
	/// nothing.
	/// </summary>
	void OnTipClickAuth(int vIndex, object vUserInfo){
		if (vIndex == 0) {
			// 重登 ...
			SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_LOGIN_WITH_LOCAL_INFO,null);
		}
	}
}
