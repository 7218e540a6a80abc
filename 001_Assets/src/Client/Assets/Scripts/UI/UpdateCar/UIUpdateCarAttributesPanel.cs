/*
 * Shows the attribute panel for one car and the part selected on it: five stat bars with their
 * labels, a radar graph, the performance score and the cost and button for upgrading that part.
 * RefreshCarAttributePanel is the entry point. It stores the car, the part position and whether a
 * sub part is selected, then InitAttributePanel sets up the cost widgets from that stored state.
 * Next it fills the bars and briefly swaps the part to its next level to preview the stat changes
 * before putting the original part back. The upgrade button goes through
 * CarModificationButtonOnClick, which reads the same stored state. For main parts it either shows
 * a shortage tip or sets level_up_type and the material list and then calls OnUITipButtonClicked1
 * to send the level-up request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class UIUpdateCarAttributesPanel : UIBase
{
    /// <summary>
    /// 雷达图组件
    /// </summary>
    public UICarAttGraphView m_radarView;

    //加速度
    public UIProgressBar m_AccelerationBar;
    /// <summary>
    /// Second bar for each stat, filled with the next-level value. It is shown only when a level-up
    /// preview changes that stat's rounded value.
    /// </summary>
    public UIProgressBar m_AccelerationBar_NextLevel;
    public UILabel m_AccelerationLabel;

    //速度
    public UIProgressBar m_SpeedBar;
    public UIProgressBar m_SpeedBar_NextLevel;
    public UILabel m_SpeedLabel;

    //N2O加速度
    public UIProgressBar m_No2Bar;
    public UIProgressBar m_No2Bar_NextLevel;
    public UILabel m_No2Label;

    //耐久值
    public UIProgressBar m_HpBar;
    public UIProgressBar m_HpBar_NextLevel;
    public UILabel m_HpLabel;

    //N2O最大速度
    public UIProgressBar m_MaxSpeedBar;
    public UIProgressBar m_MaxSpeedBar_NextLevel;
    public UILabel m_MaxSpeedLabel;

    //性能分
    public UILabel m_PreformanceScoreLabel;

    /// <summary>
    /// Cost widgets: InitAttributePanel shows the coin sprite, the diamond sprite or the item icon
    /// depending on the upgrade resource type, or none of them.
    /// </summary>
    public GameObject coinSprite;
    public GameObject diamondSprite;
    public PropGridPane m_itemIcon;
    public GameObject m_btn;
    public UILabel costLabel;
    public UILabel buttonLabel;
    public UILabel carNameLabel;

    /// <summary>
    /// Holds one child per quality icon; RefreshCarAttributePanel activates only the child whose
    /// index matches the car's quality.
    /// </summary>
    public GameObject levelSprites;
    public UILabel m_upLimitLabel;

    /// <summary>
    /// Scripts never touch this reference; it is set only from the inspector.
    /// </summary>
    public UpdateReady pUpdateReady;

    private float m_PerChange_acceleration;

    private float m_PerChange_MaxSpeed;

    private float m_PerChange_Controllability;

    private float m_PerCHnage_Solidness;

    private int m_PerChange_Score;

    /// <summary>
    /// Part position, car and sub-part flag are written only by RefreshCarAttributePanel and then
    /// read by the button handlers, so a click before the first refresh finds no car.
    /// </summary>
    private uint m_CurrentItemPos;//当前选择的组件pos
    private GameCarParameter currentCar;//当前展示的汽车
    private DataUserCarPort carPort;//当前展示汽车所属的车位
    private bool isSubUnitSelect;//是否是副件按钮被选中

    /// <summary>
    /// Exactly one of these three backgrounds is active after each setBg call: long for an
    /// upgradable main part, short for an empty sub slot, normal otherwise.
    /// </summary>
    public GameObject m_bg_long;
    public GameObject m_bg_short;
    public GameObject m_bg_normal;

    [HideInInspector]
    public UIUpdateCarInterface m_Father;
    /// <summary>
    /// Position tween found among the children; it slides the panel between its up and down places
    /// and stays disabled while idle.
    /// </summary>
    private TweenPosition_Extern tw;

    /// <summary>
    /// Scale tween on the tip, replayed from its start each time a non-upgradable main part is
    /// clicked.
    /// </summary>
    public TweenScale_Extern m_TipScaleTw;

    /// <summary>
    /// 雷达图组件展示或者收起
    /// </summary>
    private bool isRadarShow = false;
    /// <summary>
    /// Flips the radar graph between shown and hidden, keeping isRadarShow in step with the view.
    /// </summary>
    public void showRadarBtnClicked()
    {
        LogManager.Log("show Radar Btn Clicked");
        setShowRadar(!isRadarShow);
    }
    private void setShowRadar(bool b)
    {
        m_radarView.setVisible(b);
        isRadarShow = b;
    }

    //事件处理函数
    void OnEnable()
    {

    }
    void registFun()
    {

    }
    void OnDisable()
    {

    }
    /// <summary>
    /// Shows the radar graph first and caches the child position tween, disabled until a move is
    /// asked for.
    /// </summary>
    void Start()
    {
        setShowRadar(true);
        if (tw == null)
            tw = this.gameObject.GetComponentInChildren<TweenPosition_Extern>();
        tw.enabled = false;
    }
    /// <summary>
    /// True once downToUp has played the tween forward; upToDown sets it back to false and plays
    /// the tween in reverse.
    /// </summary>
    private bool isUp = false;
    /// <summary>
    /// Tells the owning interface that the panel move has ended and disables the tween. It does
    /// nothing while the owner or tween is missing. The move methods also call it directly when the
    /// panel is already in place, so the owner gets the same notice even when nothing moves.
    /// </summary>
    public void onFinished()
    {
        if (m_Father == null || tw == null)
            return;

        m_Father.attPaneMoveEnd();
        tw.enabled = false;
    }
    /// <summary>
    /// When the panel is already down, it only reports the move as finished. Otherwise it fetches
    /// the tween if needed and plays it backwards.
    /// </summary>
    public void upToDown()
    {
        if (!isUp)
        {
            onFinished();
            return;
        }
        isUp = false;
        if (tw == null)
            tw = this.gameObject.GetComponentInChildren<TweenPosition_Extern>();

        tw.enabled = true;
        tw.PlayReverse();
    }
    /// <summary>
    /// Mirror of upToDown: reports the move as finished when the panel is already up, otherwise
    /// plays the tween forward.
    /// </summary>
    public void downToUp()
    {
        if (isUp)
        {
            onFinished();
            return;
        }
        isUp = true;
        if (tw == null)
            tw = this.gameObject.GetComponentInChildren<TweenPosition_Extern>();

        tw.enabled = true;
        tw.PlayForward();
    }
    void Update()
    {
    }

    //按键响应事件
    public object CarModificationButtonOnClick(object arg)
    {
        if (currentCar == null)
        {
            Debug.LogError("没有获取到当前的车辆信息");
            return null;
        }
        // An empty sub slot shows a hint tip; a sub part with NextID 0 is at its top level, so the
        // click does nothing.
        if (isSubUnitSelect)
        {
            if (currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo == null)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PART_30"),
                null, null, null, null, true, true));
                return null;
            }
            if (currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo.NextID == 0)
                return null;
            PartScreenParamInfo pPartScreenParamInfo = new PartScreenParamInfo();
            pPartScreenParamInfo.carInfo = currentCar;
            pPartScreenParamInfo.partPos = (int)m_CurrentItemPos;
            // selectType 2 and the car and position travel to the UIPartUpGrade screen through
            // pSender.
            pPartScreenParamInfo.selectType = 2;
            ShowUIInfo showInfo = new ShowUIInfo();
            showInfo.UIName = "UIPartUpGrade";
            showInfo.pSender = pPartScreenParamInfo;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
        }
        else
        {
            // A main part that cannot level up shows a tip with one acknowledge button and
            // restarts the tip scale tween from the beginning.
            if (!currentCar.mMainUnitList[m_CurrentItemPos].GetIsUPLevel())
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PART_31"),
                new string[] { Localization.Get("COMMON_KNOW") }, null, null, null, true, true));
                m_TipScaleTw.ResetToBeginning();
                m_TipScaleTw.enabled = true;
                m_TipScaleTw.PlayForward();
                return null;
            }
            // Cost is cast to ulong before the comparison because the coin and diamond counts are
            // compared as unsigned values.
            int costValue = currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Value;
            if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 4)
            {
                if ((ulong)costValue > DataUserManager.Singleton().GetUserInfo().CoinCount)
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"), Localization.Get("SHOP_21"),
                        new string[] { Localization.Get("COMMON_BUY") }, null, OnUITipButtonClicked2, null, true, true));
                    return null;
                }
                else
                {
                    // With enough currency no confirm tip is shown; level type 0 marks a currency
                    // upgrade and the request is sent at once by passing button index 0.
                    level_up_type = 0;
                    OnUITipButtonClicked1(0);
                    return null;
                }

            }
            if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 3)
            {
                if ((ulong)costValue > DataUserManager.Singleton().GetUserInfo().DiamondCount)
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"), Localization.Get("SHOP_0"),
                    new string[] { Localization.Get("COMMON_BUY") }, null, OnUITipButtonClicked2, null, true, true));
                    return null;
                }
                else
                {
                    level_up_type = 0;
                    OnUITipButtonClicked1(0);
                    return null;
                }
            }
            if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 8)
            {
                // For materials, the total worth is the owned count times the swallow-up
                // experience of the first item in the list. Example: cost 250 with 3 items worth
                // 100 each gives 300, which is enough. The count check comes first, so the first
                // list entry is never read when nothing is owned.
                int matterCount = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount((uint)currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Param_ID);
                m_mater_list = DataUserManager.Singleton().GetItemDataManager().GetItemList((uint)currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Param_ID);
                if (matterCount < 1 || costValue > (matterCount * m_mater_list[0].itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP)))
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PART_2"),
                (new string[] { Localization.Get("前往夺宝赛"), Localization.Get("打开商城") }), null, OnUITipButtonClicked3, null, true, true));
                    return null;
                }
                else
                {
                    // Level type 1 tells OnUITipButtonClicked1 to attach the material list that
                    // was just stored in m_mater_list.
                    level_up_type = 1;
                    OnUITipButtonClicked1(0);

                    return null;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 0 for a currency upgrade, 1 for a material upgrade; set by the click handler just before
    /// OnUITipButtonClicked1 runs and sent as the request's level-up type byte.
    /// </summary>
    uint level_up_type = 0;
    //消费金币钻石升级
    void OnUITipButtonClicked1(int index, object obj = null)
    {
        LogManager.Log("点击了按钮" + index);

        if (index == 0)
        {
            zenvodor.protocol.c2ss.ItemMainThingLevelUp msg = new zenvodor.protocol.c2ss.ItemMainThingLevelUp();
            msg.unit_id = new zenvodor.app.unit.UnitID();
            msg.unit_id.type = zenvodor.app.unit.UnitType.UNIT_TYPE_CAR;
            msg.unit_id.innerUnion.car.car_idx = currentCar.m_Data.m_UniID;
            msg.group_id = zenvodor.app.item.ItemGroupID.ITEM_GROUP_ID_MAIN_THINGS;
            msg.index = (ushort)m_CurrentItemPos;
            //主件body升级
            msg.item_idx = currentCar.m_Data.m_MainUnit[(int)m_CurrentItemPos].m_ID;
            msg.levelup_type = (byte)level_up_type;
            msg.list = new System.Collections.ArrayList();
            // Materials are taken greedily in list order until the cost is covered. Example: cost
            // 250, first item has amount 2 worth 100 each, so both are used and 50 remains. The
            // next item is worth 30 each, so ceil(50 / 30) = 2 of it are used and the loop stops.
            if (level_up_type == 1)
            {
                zenvodor.protocol.c2ss.PartsCompostElem elem;
                DataItemInfo item;
                int tempValue = currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Value;
                for (int i = 0; i < m_mater_list.Count; i++)
                {
                    item = m_mater_list[i];
                    elem = new zenvodor.protocol.c2ss.PartsCompostElem();
                    elem.consume_part_group_idx = zenvodor.app.item.ItemGroupID.ITEM_GROUP_ID_UNUSED_PARTS;
                    elem.consume_part_slot_idx = item.elem.slot_idx;

                    // When this stack cannot cover what remains, the whole stack is used and the
                    // loop moves on; otherwise only the rounded-up share is used.
                    if (tempValue > item.elem.amount * item.itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP))
                    {
                        elem.count = (ushort)item.elem.amount;
                        tempValue -= (int)(item.elem.amount * item.itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP));
                        msg.list.Add(elem);
                    }
                    else
                    {
                        elem.count = (ushort)Math.Ceiling((double)tempValue / item.itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP));
                        msg.list.Add(elem);
                        break;
                    }
                }
            }
            // ToBin is called on the finished message before it goes out through the event.
            msg.ToBin();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIN_THING_LEVELUP, msg);
        }

    }

    //跳转到充值界面
    void OnUITipButtonClicked2(int index, object obj = null)
    {
        LogManager.Log("点击了按钮" + index);

        if (index == 0)
        {
            ShowUIInfo arg = new ShowUIInfo();
            arg.UIName = "UIShop";

            if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 3)
            {
                arg.pSender = Convert.ToUInt32(ShopType.Shop_Diamond);
            }
            else
            {
                arg.pSender = Convert.ToUInt32(ShopType.Shop_Gold);
            }
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, arg);
        }
    }
    /// <summary>
    /// Material shortage tip: button 0 opens the drift challenge screen by name, button 1 opens the
    /// material shop.
    /// </summary>
    void OnUITipButtonClicked3(int index, object obj = null)
    {
        LogManager.Log("点击了按钮" + index);
        if (index == 0)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDriftChallengeInterface");
        }
        else if (index == 1)
        {
            ShowUIInfo arg = new ShowUIInfo();
            arg.UIName = "UIShop";
            arg.pSender = Convert.ToUInt32(ShopType.Shop_Mater);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, arg);
        }
    }

    //属性面板的刷新方法

    public void RefreshCarAttributePanel(GameCarParameter newCar, uint Pos, bool isInit = false, bool isSubUnit = false)
    {
        m_radarView.setCarInfo(newCar);//展示雷达图
        currentCar = newCar;
        m_CurrentItemPos = Pos;
        isSubUnitSelect = isSubUnit;
        InitAttributePanel(isInit);
        m_upLimitLabel.text = "主件改装上限 " + newCar.m_Info.MainUnit_Level_Rang + "级";

        if (isInit)
        {
            m_AccelerationBar.value = currentCar.GetUIAcceleration() / currentCar.GetLimitAcceleration();
            m_SpeedBar.value = currentCar.GetMaxSpeed() / currentCar.GetLimitSpeed();
            m_No2Bar.value = currentCar.GetNo2SpeedUp() / currentCar.GetLimitN2OAcceleration();
            m_HpBar.value = currentCar.GetMaxHP() / currentCar.GetLimitHP();
            m_MaxSpeedBar.value = currentCar.GetNo2MaxSpeed(1) / currentCar.GetLimitN2OMaxSpeedUp();
        }
        else
        {
            m_AccelerationBar.SlideTo(currentCar.GetUIAcceleration() / currentCar.GetLimitAcceleration(), 4.0f);
            m_SpeedBar.SlideTo(currentCar.GetMaxSpeed() / currentCar.GetLimitSpeed(), 4.0f);
            m_No2Bar.SlideTo(currentCar.GetNo2SpeedUp() / currentCar.GetLimitN2OAcceleration(), 4.0f);
            m_HpBar.SlideTo(currentCar.GetMaxHP() / currentCar.GetLimitHP(), 4.0f);
            m_MaxSpeedBar.SlideTo(currentCar.GetNo2MaxSpeed(1) / currentCar.GetLimitN2OMaxSpeedUp(), 4.0f);
        }
        m_AccelerationLabel.text = ((float)decimal.Round((decimal)(newCar.GetTimeWithSpeed(100)), 2)).ToString();
        m_SpeedLabel.text = ((float)decimal.Round((decimal)(currentCar.GetMaxSpeed()), 2)).ToString();
        m_No2Label.text = ((float)decimal.Round((decimal)(currentCar.GetNo2SpeedUp()), 2)).ToString();
        m_HpLabel.text = ((float)decimal.Round((decimal)(currentCar.GetMaxHP()), 2)).ToString();
        m_MaxSpeedLabel.text = ((float)decimal.Round((decimal)(currentCar.GetNo2MaxSpeed(1)), 2)).ToString();
        m_PreformanceScoreLabel.text = currentCar.GetScore().ToString();

        #region 性能信息显示


        //当前性能信息
        float presentTime = ((float)decimal.Round((decimal)(newCar.GetTimeWithSpeed(100)), 2));
        float presentMaxSpeed = ((float)decimal.Round((decimal)(currentCar.GetMaxSpeed()), 2));
        float presentAccUp = ((float)decimal.Round((decimal)(currentCar.GetNo2SpeedUp()), 2));
        float presentHp = ((float)decimal.Round((decimal)(currentCar.GetMaxHP()), 2));
        float presentN2oMaxSpeed = ((float)decimal.Round((decimal)(currentCar.GetNo2MaxSpeed(1)), 2));

        //获取下一级性能信息
        if (currentCar.mMainUnitList[m_CurrentItemPos].GetIsUPLevel())
        {
            SetIsShowUPLevel(true);//属性进度条显示

            uint tempItemId;
            // The preview swaps the part in place: a sub part moves to NextID only when the slot
            // holds an item and a next ID exists, and a main part moves to NextLevelID. tempItemId
            // keeps the original ID so it can be restored afterwards.
            if (isSubUnitSelect)
            {
                tempItemId = currentCar.mSubUnitList[m_CurrentItemPos].m_ItemID;
                if (tempItemId > 0 && (currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo.NextID > 0))
                {
                    currentCar.UpdateSubUnitItem(m_CurrentItemPos, currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo.NextID);
                }
            }
            else
            {
                tempItemId = currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.ID;
                currentCar.UpdateMainUnitItem(m_CurrentItemPos, currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.NextLevelID);
            }
            //先隐藏进度条
            m_AccelerationBar_NextLevel.gameObject.SetActive(false);
            m_SpeedBar_NextLevel.gameObject.SetActive(false);
            m_No2Bar_NextLevel.gameObject.SetActive(false);
            m_HpBar_NextLevel.gameObject.SetActive(false);
            m_MaxSpeedBar_NextLevel.gameObject.SetActive(false);
            m_AccelerationBar_NextLevel.value = 0;
            m_SpeedBar_NextLevel.value = 0;
            m_No2Bar_NextLevel.value = 0;
            m_HpBar_NextLevel.value = 0;
            m_MaxSpeedBar_NextLevel.value = 0;
            //然后计算，如果数值不一样则显示下一级的装配属性
            float temp;

            float nextTime = ((float)decimal.Round((decimal)(newCar.GetTimeWithSpeed(100)), 2));
            // A changed stat rewrites its label as the current value in yellow followed by the
            // difference in superscript. A rise gets an explicit plus, while a drop already
            // carries its minus sign. Example: 12.35 rising to 12.80 shows +0.45.
            if (presentTime != nextTime)
            {
                m_AccelerationBar_NextLevel.gameObject.SetActive(true);
                m_AccelerationBar.value = 0.1f;
                temp = ((float)decimal.Round((decimal)(newCar.GetTimeWithSpeed(100) - presentTime), 2));
                if (temp > 0)
                {
                    m_AccelerationLabel.text = "[faf102]" + presentTime + "[ffffff][sup] +" + temp + "[-][-][-]";
                }
                else
                {
                    m_AccelerationLabel.text = "[faf102]" + presentTime + "[ffffff][sup] " + temp + "[-][-]";

                }
            }
            if (presentMaxSpeed != ((float)decimal.Round((decimal)(currentCar.GetMaxSpeed()), 2)))
            {
                m_SpeedBar_NextLevel.gameObject.SetActive(true);
                temp = ((float)decimal.Round((decimal)(currentCar.GetMaxSpeed() - presentMaxSpeed), 2));
                if (temp > 0)
                {
                    m_SpeedLabel.text = "[faf102]" + presentMaxSpeed + "[ffffff][sup] +" + temp + "[-][-]";
                }
                else
                {
                    m_SpeedLabel.text = "[faf102]" + presentMaxSpeed + "[ffffff][sup] " + temp + "[-][-]";
                }
            }
            if (presentAccUp != ((float)decimal.Round((decimal)(currentCar.GetNo2SpeedUp()), 2)))
            {
                m_No2Bar_NextLevel.gameObject.SetActive(true);
                temp = ((float)decimal.Round((decimal)(currentCar.GetNo2SpeedUp() - presentAccUp), 2));
                if (temp > 0)
                {
                    m_No2Label.text = "[faf102]" + presentAccUp + "[ffffff][sup] +" + temp + "[-][-]";
                }
                else
                {
                    m_No2Label.text = "[faf102]" + presentAccUp + "[ffffff][sup] " + temp + "[-][-]";
                }
            }
            if (presentHp != ((float)decimal.Round((decimal)(currentCar.GetMaxHP()), 2)))
            {
                m_HpBar_NextLevel.gameObject.SetActive(true);
                temp = ((float)decimal.Round((decimal)(currentCar.GetMaxHP() - presentHp), 2));
                if (temp > 0)
                {
                    m_HpLabel.text = "[faf102]" + presentHp + "[ffffff][sup] +" + temp + "[-][-]";
                }
                else
                {
                    m_HpLabel.text = "[faf102]" + presentHp + "[ffffff][sup] " + temp + "[-][-]";
                }
            }
            if (presentN2oMaxSpeed != ((float)decimal.Round((decimal)(currentCar.GetNo2MaxSpeed(1)), 2)))
            {
                m_MaxSpeedBar_NextLevel.gameObject.SetActive(true);
                temp = ((float)decimal.Round((decimal)(currentCar.GetNo2MaxSpeed(1) - presentN2oMaxSpeed), 2));
                if (temp > 0)
                {
                    m_MaxSpeedLabel.text = "[faf102]" + presentN2oMaxSpeed + "[ffffff][sup] +" + temp + "[-][-]";
                }
                else
                {
                    m_MaxSpeedLabel.text = "[faf102]" + presentN2oMaxSpeed + "[ffffff][sup] " + temp + "[-][-]";
                }
            }
            //更新进度条
            if (isInit)
            {
                m_AccelerationBar_NextLevel.value = currentCar.GetUIAcceleration() / currentCar.GetLimitAcceleration();
                m_SpeedBar_NextLevel.value = currentCar.GetMaxSpeed() / currentCar.GetLimitSpeed();
                m_No2Bar_NextLevel.value = currentCar.GetNo2SpeedUp() / currentCar.GetLimitN2OAcceleration();
                m_HpBar_NextLevel.value = currentCar.GetMaxHP() / currentCar.GetLimitHP();
                m_MaxSpeedBar_NextLevel.value = currentCar.GetNo2MaxSpeed(1) / currentCar.GetLimitN2OMaxSpeedUp();
            }
            else
            {
                m_AccelerationBar_NextLevel.SlideTo(currentCar.GetUIAcceleration() / currentCar.GetLimitAcceleration(), 4.0f);
                m_SpeedBar_NextLevel.SlideTo(currentCar.GetMaxSpeed() / currentCar.GetLimitSpeed(), 4.0f);
                m_No2Bar_NextLevel.SlideTo(currentCar.GetNo2SpeedUp() / currentCar.GetLimitN2OAcceleration(), 4.0f);
                m_HpBar_NextLevel.SlideTo(currentCar.GetMaxHP() / currentCar.GetLimitHP(), 4.0f);
                m_MaxSpeedBar_NextLevel.SlideTo(currentCar.GetNo2MaxSpeed(1) / currentCar.GetLimitN2OMaxSpeedUp(), 4.0f);
            }

            // Restores the original part ID recorded before the swap. Without this the car object
            // would keep the next-level part and its stats after the preview.
            if (isSubUnitSelect)
            {
                currentCar.UpdateSubUnitItem(m_CurrentItemPos, tempItemId);
            }
            else
            {
                currentCar.UpdateMainUnitItem(m_CurrentItemPos, tempItemId);
            }
        }
        else
        {
            SetIsShowUPLevel(false);
        }
        #endregion

        #region 等级图标
        //元图标获取
        int index = 0;
        switch (this.currentCar.m_Info.Quality)
        {
            case 1:
                index = 2;
                break;
            case 2:
                index = 1;
                break;
            case 3:
                index = 0;
                break;
            case 4:
                index = 3;
                break;
            case 5:
                index = 4;
                break;
            case 6:
                index = 5;
                break;
            default:
                index = 1;
                break;
        }

        // Exactly the child at the chosen index is activated; if there are fewer children than
        // that index needs, all of them end up hidden.
        for (int i = 0; i < levelSprites.transform.childCount; i++)
        {
            GameObject temp = levelSprites.transform.GetChild(i).gameObject;
            if (i == index)
            {
                temp.SetActive(true);
            }
            else
            {
                temp.SetActive(false);
            }
        }

        #endregion
    }

    /// <summary>
    /// Shows or hides all five next-level bars together.
    /// </summary>
    private void SetIsShowUPLevel(bool IsShow)
    {
        m_AccelerationBar_NextLevel.gameObject.SetActive(IsShow);
        m_SpeedBar_NextLevel.gameObject.SetActive(IsShow);
        m_No2Bar_NextLevel.gameObject.SetActive(IsShow);
        m_HpBar_NextLevel.gameObject.SetActive(IsShow);
        m_MaxSpeedBar_NextLevel.gameObject.SetActive(IsShow);
    }
    /// <summary>
    /// Sets up the upgrade button, cost widgets, background and car name from the stored car,
    /// position and sub-part flag. For a sub part, the button text is picked in order: star-up
    /// paper first, then top level when NextID is 0, then plain upgrade.
    /// </summary>
    private void InitAttributePanel(bool isInit)
    {
        if (isSubUnitSelect)
        {
            //显示
            coinSprite.SetActive(false);
            diamondSprite.SetActive(false);
            m_itemIcon.gameObject.SetActive(false);
            costLabel.text = string.Empty;
            if (currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo == null)
            {
                //隐藏
                m_btn.SetActive(false);
                setBg(3);//无配件
            }
            else
            {
                m_btn.SetActive(true);
                setBg(2);//有配件
                if (currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo.StarsUp_Paper_ID > 0)
                {
                    buttonLabel.text = Localization.Get("PART_17");
                }
                else  if(currentCar.mSubUnitList[m_CurrentItemPos].m_UnitInfo.NextID == 0)
                {
                    //最高级
                    buttonLabel.text = Localization.Get("PART_32");
                }
                else
                {
                    //配件升级
                    buttonLabel.text = Localization.Get("PART_4");
                }
            }
        }
        else
        {
            m_btn.SetActive(true);
            // The cost label is put back to its default spot on every main-part refresh, because
            // the material branch moves it left for the item icon.
            costLabel.transform.localPosition = new Vector3(75f, 275, 0);
            if (!currentCar.mMainUnitList[m_CurrentItemPos].GetIsUPLevel())
            {
                buttonLabel.text = Localization.Get("PART_32");
                costLabel.gameObject.SetActive(false);
                diamondSprite.SetActive(false);
                coinSprite.SetActive(false);
                m_itemIcon.gameObject.SetActive(false);
                setBg(2);
            }
            else
            {
                costLabel.gameObject.SetActive(true);
                setBg(1);
                // Currency costs fill the label as a number, set directly on init or slid over 20
                // otherwise; material costs get their own text further down.
                if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type != 8)
                {
                    if (isInit)
                    {
                        costLabel.text =
                       currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Value.ToString();
                    }
                    else
                    {
                        costLabel.SlideTo(currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Value, 20f);
                    }
                }

                buttonLabel.text = Localization.Get("PART_33");
                if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 4)
                {
                    m_itemIcon.gameObject.SetActive(false);
                    coinSprite.SetActive(true);
                    diamondSprite.SetActive(false);
                }
                else if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 3)
                {
                    m_itemIcon.gameObject.SetActive(false);
                    coinSprite.SetActive(false);
                    diamondSprite.SetActive(true);
                }
                else if (currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Type == 8)
                {
                    m_itemIcon.gameObject.SetActive(true);
                    coinSprite.SetActive(false);
                    diamondSprite.SetActive(false);

                    // The material label shows required amount over owned count and the item name;
                    // when no item config is found the label keeps its earlier text.
                    ItemConfigInfo iteminfo = DataConfigItem.Singleton().getItemConfigInfo((uint)currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Param_ID);
                    if (iteminfo != null)
                    {
                        m_itemIcon.setInfo(iteminfo);
                        costLabel.text = "[83ff37]材料 " + currentCar.mMainUnitList[m_CurrentItemPos].m_UnitInfo.LevelUp_Resource_Value + "[-]/[f6ff00]" +
                            DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(iteminfo.ID) + "[-]\n" + iteminfo.Name;
                    }
                    costLabel.transform.localPosition = new Vector3(-75f, 275, 0);
                }
                else
                {
                    m_itemIcon.gameObject.SetActive(false);
                    coinSprite.SetActive(false);
                    diamondSprite.SetActive(false);
                    costLabel.gameObject.SetActive(false);//无需消耗
                }
            }
        }
        carNameLabel.text = currentCar.m_Info.Name;
    }

    /// <summary>
    /// Hides all three backgrounds, then shows one: type 1 gives the long one, type 3 the short
    /// one, and any other value the normal one.
    /// </summary>
    private void setBg(int type)
    {
        m_bg_long.SetActive(false);
        m_bg_normal.SetActive(false);
        m_bg_short.SetActive(false);
        if (type == 1)
        {
            m_bg_long.SetActive(true);
        }
        else if (type == 3)
        {
            m_bg_short.SetActive(true);
        }
        else
        {
            m_bg_normal.SetActive(true);
        }

    }

    /// <summary>
    /// Material stacks for the upgrade item, stored by the click handler for a material upgrade and
    /// walked in order by OnUITipButtonClicked1 to build the consume list.
    /// </summary>
    private List<DataItemInfo> m_mater_list;
}
