/*
 * Shows one car part slot, which holds either a main unit or a sub unit. The two Init methods
 * store the parent, slot position and config lookups, and choose fillMainUnit or fillSubUnit as
 * ClickFun, calling it at once when isUpdate is true. inToOut and outToIn play a child alpha tween
 * forward or in reverse. onFinished tells the parent, starts a queued opposite transition and
 * refills the pane through ClickFun. The unpack button checks the player's currency against the
 * part's cost. If the player is short, it offers the shop. Otherwise it asks for confirmation,
 * then sends a request that moves the part from car slot m_Pos to a free stack slot.
 */
using UnityEngine;

public class UIUnitInfoPane :  Controller
{
    public UITexture icon;

    public UIButton btnUnpack;

    public UILabel nameLabel;

    public UILabel lvLabel;

    public UILabel btnLabel;

    public UIUpdateCarItemStar m_Star;

    private UIUpdateCarInterface m_Father;

    public GameObject m_bgEff;

    [HideInInspector]
    public uint m_Pos;

    [HideInInspector]
    public GameCarMainUnit m_mainUnitInfo;
    [HideInInspector]
    public DataConfigMainUnitInfo m_mainUnitConfig;

    [HideInInspector]
    public GameCarSubUnit m_subUnitInfo;
    [HideInInspector]
    public SubUnitConfigInfo m_subUnitConfig;

    [HideInInspector]
    public ItemConfigInfo m_subUnitItemConfig;

    private TweenAlpha_Extern tw;

    /// <summary>
    /// The fill method chosen by the last Init call. onFinished returns early while m_Father is
    /// null, and both are set together, so ClickFun is set whenever it is reached.
    /// </summary>
    private RegistFunction ClickFun;

    void Start()
    {
        if (tw == null)
            tw = gameObject.GetComponentInChildren<TweenAlpha_Extern>();
        // The tween stays off until a transition enables it.
        tw.enabled = false;
        btnLabel.text = Localization.Get("PART_50", true);
    }

    /// <summary>
    /// A queued opposite transition to start once the current one has ended.
    /// </summary>
    private bool _needIn = false;
    private bool _needOut = false;
    public void onFinished()
    {
        // Nothing happens until an Init call has set m_Father and a tween has been found.
        if (m_Father == null || tw == null)
            return;
        m_Father.unitInfoPaneMoveEnd();
        // Chaining: inToOut(true) queues _needIn. Once onFinished runs, it calls outToIn() with
        // default arguments, which clears both flags, so the chain stops after one reverse.
        if (_needIn)
        {
            outToIn(  );
        }
        if (_needOut)
        {
            inToOut(  );
        }
        ClickFun(null);
    }
    /// <summary>
    /// The pane starts in the "in" state: going out plays the tween forward, and coming in plays it
    /// in reverse.
    /// </summary>
    private bool isIn = true;
    public void inToOut(bool needIn = false)
    {
        _needIn = needIn;
        _needOut = false;
        m_bgEff.SetActive(false);
        // The pane is already out, so there is no tween to wait for. onFinished runs at once, so
        // the parent is still notified and the content refilled.
        if (!isIn)
        {
            this.onFinished();
            return;
        }
        isIn = false;
        if (tw == null)
            tw = gameObject.GetComponentInChildren<TweenAlpha_Extern>();
        tw.enabled = true;
        tw.PlayForward();
    }
    public void outToIn(bool needOut = false)
    {
        _needIn = false;
        _needOut = needOut;
        m_bgEff.SetActive(true);
        if (isIn)
        {
            this.onFinished();
            return;
        }
        isIn = true;
        if (tw == null)
            tw = gameObject.GetComponentInChildren<TweenAlpha_Extern>();
        tw.enabled = true;
        tw.PlayReverse();
    }

    void OnEnable()
    {
        //增加侦听
        UIEventListener.Get(btnUnpack.gameObject).onClick = OnUnpackBtnClick;
    }

    void OnDisable()
    {
        //移除侦听
		UIEventListener.Get(btnUnpack.gameObject).onClick = null;
    }
    /// <summary>
    /// The first button opens the shop page for the missing currency: 3 opens diamonds and 4 opens
    /// gold. Other indices do nothing.
    /// </summary>
    private void OnUITipButtonClicked2( int index , object vObj )
	{
		LogManager.Log( "点击了按钮" + index );
		if( index == 0 ){
			if( m_subUnitConfig.Remoce_ID == 3 ){
				ShowUIInfo info = new ShowUIInfo();
				info.UIName = "UIShop";
				info.pSender = System.Convert.ToUInt32( ShopType.Shop_Diamond  );
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
			}else if( m_subUnitConfig.Remoce_ID == 4 ){
				ShowUIInfo info = new ShowUIInfo();
				info.UIName = "UIShop";
				info.pSender = System.Convert.ToUInt32( ShopType.Shop_Gold );
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
			}
		}
	}
    private void OnUnpackBtnClick(GameObject go = null)
    {
		// Remoce_ID 3 is checked against diamonds and 4 against coins. With a cost of 50 and 30
		// diamonds, the message shows 20. The coin message shows no amount.
		if( m_subUnitConfig.Remoce_ID == 3 && m_subUnitConfig.Remoce_Value>DataUserManager.Singleton().GetUserInfo().DiamondCount ){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
			          new UITipShowInfo(Localization.Get("UITIP_HINT",true),
			                  string.Format(Localization.Get("SHOP_33",true),m_subUnitConfig.Remoce_Value-DataUserManager.Singleton().GetUserInfo().DiamondCount),
			                  new string[] { Localization.Get("COMMON_BUY",true)},
			                  null,
			                  OnUITipButtonClicked2
			                  ));
			return;
		}
		if( m_subUnitConfig.Remoce_ID == 4 && m_subUnitConfig.Remoce_Value>DataUserManager.Singleton().GetUserInfo().CoinCount ){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
			          new UITipShowInfo(Localization.Get("UITIP_HINT",true),
			                            Localization.Get("SHOP_21",true),
			                            new string[] { Localization.Get("COMMON_BUY",true)},
			                            null,
			                            OnUITipButtonClicked2
			                            ));
			return;
		}

		string str = Localization.Get("PART_49",true);
		// The player has enough currency here, or Remoce_ID is neither 3 nor 4. The message is
		// formatted with the cost and the currency name, found by casting Remoce_ID to
		// ResourceType.
		str = string.Format(str,m_subUnitConfig.Remoce_Value,ShopDataManager.getCurrcyName((ResourceType)m_subUnitConfig.Remoce_ID));
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
            new UITipShowInfo( Localization.Get("UITIP_HINT",true), 
            str,
            new string[] { Localization.Get("PART_50", true) },
            null,
            OnUITipButtonClicked1));
    }

    private void OnUITipButtonClicked1( int index , object obj = null)
    {
        LogManager.Log( "点击了按钮" + index );
        
        if( index == 0 ){
            int upSlt = DataUserManager.Singleton().GetItemDataManager().GetUseSlot();
            // A negative slot means there is nowhere to put the part. A tip is shown and no
            // request is sent.
            if( upSlt < 0 )
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
                    new UITipShowInfo( Localization.Get("UITIP_HINT",true), Localization.Get("SHOP_1",true), 
                    new string[] { "确定" }));     
                return;
            }
            // Source: the parent's current car, car-part group, index m_Pos. Destination: the
            // player's stack group at slot upSlt. Both indices are cast to ushort.
            zenvodor.protocol.c2ss.ItemUnladeEquip playerLightUpdate = new zenvodor.protocol.c2ss.ItemUnladeEquip();
            playerLightUpdate.src_unit_id = new zenvodor.app.unit.UnitID();
            playerLightUpdate.src_unit_id.type = zenvodor.app.unit.UnitType.UT_RACE_CAR;
            playerLightUpdate.src_unit_id.innerUnion.car.car_idx = m_Father.currentCar.m_Data.m_UniID;
            playerLightUpdate.scr_group = zenvodor.app.item.ItemGroupID.IGI_2_CAR_PART;
            playerLightUpdate.scr_index = (ushort)m_Pos;
            playerLightUpdate.dst_unit_id = new zenvodor.app.unit.UnitID();
            playerLightUpdate.dst_unit_id.type = zenvodor.app.unit.UnitType.UT_PLAYER;//0
            playerLightUpdate.dst_unit_id.innerUnion.player.char_idx = DataUserManager.Singleton().GetUserInfo().ID;
            playerLightUpdate.dst_group = zenvodor.app.item.ItemGroupID.IGI_1_STACK;
            playerLightUpdate.dst_index = (ushort)upSlt;

            playerLightUpdate.ToBin();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_UNEQUIP, playerLightUpdate);
        }

    }

    /// <summary>
    /// Config is looked up by Info.m_ID. Without isUpdate, the content waits for the next
    /// onFinished.
    /// </summary>
    public void InitWithFather(UIUpdateCarInterface Father, uint Pos, GameCarMainUnit Info,bool isUpdate = false)
    {
        m_Father = Father;
        m_mainUnitInfo = Info;
        m_Pos = Pos;
        m_mainUnitConfig = DataConfigMainUnit.Singleton().getMainUnitConfigInfo(Info.m_ID);
        ClickFun = fillMainUnit;
        if (isUpdate)
        {
            ClickFun(null);
        }
    }

    object fillMainUnit(object arg)
    {

        m_Star.gameObject.SetActive(true);
        nameLabel.text = m_mainUnitConfig.UnitName;
        lvLabel.text = "LV" + m_mainUnitConfig.Level;
        icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex(m_mainUnitConfig.Tex);
        icon.MakePixelPerfect();
        // Main-unit stars use the config level, with the car's level range as the third argument.
        // The unpack button shows only for filled sub units.
        m_Star.SetLevel(m_mainUnitConfig.Level, true, m_Father.currentCar.m_Info.MainUnit_Level_Rang);
        btnUnpack.gameObject.SetActive(false);
        // The icon is set at once and again 0.2 s later by loadIcon, which skips when
        // m_mainUnitConfig is null.
        Invoke("loadIcon", 0.2f);
        return null;
    }
    private void loadIcon()
    {

        if (m_mainUnitConfig != null)
        {
            icon.mainTexture = ResourcesManager.Singleton().LoadIconMainUnitTex(m_mainUnitConfig.Tex);
            icon.MakePixelPerfect();
        }
    }
    object fillSubUnit(object arg)
    {
        // When the item lookup found nothing, the pane is blanked: texts are cleared, and the
        // stars, icon and button are hidden.
        if (m_subUnitItemConfig == null)
        {
            lvLabel.text = string.Empty;
            nameLabel.text = string.Empty;
            m_Star.gameObject.SetActive(false);
            icon.mainTexture = null;
			btnUnpack.gameObject.SetActive(false);
            return null;
        }
        nameLabel.text = getPartName();
        m_Star.gameObject.SetActive(true);
        lvLabel.text = "LV." + m_subUnitItemConfig.Level;
        icon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(m_subUnitItemConfig.Icon, true);
        icon.MakePixelPerfect();
        // Sub-unit stars come from the item's Stars, with a fixed 10 as the third argument.
        m_Star.SetLevel(m_subUnitItemConfig.Stars, false, 10);
        btnUnpack.gameObject.SetActive(true);
        return null;
    }

    public void InitWithFatherSubUnit(UIUpdateCarInterface Father, uint Pos, GameCarSubUnit Info,bool isUpdate = false)
    {
        m_Father = Father;
        m_subUnitInfo = Info;
        m_Pos = Pos;
        // Both configs are looked up by Info.m_ItemID.
        m_subUnitConfig = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(Info.m_ItemID);
        m_subUnitItemConfig = DataConfigItem.Singleton().getItemConfigInfo(Info.m_ItemID);
        ClickFun = fillSubUnit;
        if (isUpdate)
        {
            ClickFun(null);
        }
    }

    private string getPartName()
    {
        string partName = string.Empty;
        // m_Pos 0 to 4 maps to SUB_UNIT_1 to SUB_UNIT_5. Any other value leaves the name empty.
        switch (m_Pos)
        {
            case 0:
                partName = Localization.Get("SUB_UNIT_1", true);
                break;
            case 1:
                partName = Localization.Get("SUB_UNIT_2", true);
                break;
            case 2:
                partName = Localization.Get("SUB_UNIT_3", true);
                break;
            case 3:
                partName = Localization.Get("SUB_UNIT_4", true);
                break;
            case 4:
                partName = Localization.Get("SUB_UNIT_5", true);
                break;
        }
        return partName;
    }
}

/// <summary>
/// Pairs a car's parameters with a slot position.
/// </summary>
public class ScreenInfoForUnitUpGrade
{
    public GameCarParameter carData;
    public uint pos;
}
