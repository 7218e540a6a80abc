/*
 * Keeps the client's copy of the player's owned race cars, keyed by each car's unique instance id,
 * and keeps it in step with server messages. DataUserCarPort registers handlers in OnEnable for
 * the car list, paint updates, car additions, market results and item operation results, plus a
 * listener on the accumulated cup attribute; each handler rewrites entries of m_CarPortInfo.
 * DataCarInfo holds one car's template id, colour groups and two slot maps of DataUnitInfo (main
 * and sub units), which item results update in place by slot index. The car list message marks the
 * store initialised, and SetIsInit(false) empties it again. Lookups by template id scan every
 * stored car.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameEvent;
using zenvodor.app.unit;
using zenvodor.app;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app.item;
using zenvodor.app.scene;
using zenvodor.protocol;
using zenvodor.app.car;

/// <summary>
/// One installed unit: its item type id, experience and slot position; only the SRaceCarModulePart
/// path of DataCarInfo fills m_Exp and m_Pos, the uint[] path leaves them at 0.
/// </summary>
public class DataUnitInfo
{
    public uint m_ID;
    public uint m_Exp;
    public int m_Pos;
    public DataUnitInfo()
    {

    }
    public DataUnitInfo(uint ID)
    {
        m_ID = ID;
    }
    public DataUnitInfo(uint ID, uint Exp, int Pos)
    {
        m_ID = ID;
        m_Exp = Exp;
        m_Pos = Pos;
    }
}

/// <summary>
/// One owned car: m_UniID is the instance id used as the key in DataUserCarPort.m_CarPortInfo,
/// m_CarID is the template id several lookups match on.
/// </summary>
public class DataCarInfo
{
    public UInt64 m_UniID;
    public uint m_CarID;
    public uint m_Color;
    public SRaceCarColorInfo m_ColorInfo;
    /// <summary>
    /// Keyed by slot index starting at 0; GetUnitInfoWithPos relies on keys running without gaps
    /// from 0 to Count - 1.
    /// </summary>
    public Dictionary<int, DataUnitInfo> m_MainUnit = new Dictionary<int, DataUnitInfo>();
    public Dictionary<int, DataUnitInfo> m_SubUnit = new Dictionary<int, DataUnitInfo>();//用来上阵部件

    /// <summary>
    /// The colour comes from the default paint config for CarID rather than from colorInfo; m_UniID
    /// stays 0 and both unit maps stay empty.
    /// </summary>
    public DataCarInfo(uint CarID, SRaceCarColorInfo colorInfo)
    {
        m_CarID = CarID;
        m_ColorInfo = DataConfigCarPaintDefault.Singleton().GetDefaultColorInfoWithID(m_CarID);
    }

    public DataCarInfo(UInt64 UniID, uint CarID, uint CarColor, zenvodor.protocol.ss2c.SRaceCarModulePart[] MainUnitInfo, zenvodor.protocol.ss2c.SRaceCarModulePart[] SubUnitInfo, SRaceCarColorInfo colorInfo)
    {
        UpdateCarInfo(UniID, CarID, CarColor, MainUnitInfo, SubUnitInfo, colorInfo);
    }
    public DataCarInfo(UInt64 UniID, uint CarID, uint CarColor, uint[] MainUnitInfo, uint[] SubUnitInfo)
    {
        UpdateCarInfo(UniID, CarID, CarColor, MainUnitInfo, SubUnitInfo);
    }

    /// <summary>
    /// Used for freshly added cars: each array entry is a unit type id stored at its array index
    /// with exp and position 0. There is no null check here, so both arrays must be non-null. Keys
    /// beyond the new array lengths are kept, and the colour is reset to the template default.
    /// </summary>
    public void UpdateCarInfo(UInt64 UniID, uint CarID, uint CarColor, uint[] MainUnitInfo, uint[] SubUnitInfo)
    {
        m_UniID = UniID;
        m_CarID = CarID;
        m_Color = CarColor;

        for (int i = 0; i < MainUnitInfo.Length; i++)
        {
            m_MainUnit[i] = new DataUnitInfo(MainUnitInfo[i]);
        }
        for (int i = 0; i < SubUnitInfo.Length; i++)
        {
            m_SubUnit[i] = new DataUnitInfo(SubUnitInfo[i]);
        }
        m_ColorInfo = DataConfigCarPaintDefault.Singleton().GetDefaultColorInfoWithID(m_CarID);
    }

    /// <summary>
    /// Used for server snapshots: the colour group is taken as sent, and each unit is built from
    /// type_idx and exp with its array index as position. A null array leaves that map untouched;
    /// existing keys past the array length are not removed.
    /// </summary>
    public void UpdateCarInfo(UInt64 UniID, uint CarID, uint CarColor, zenvodor.protocol.ss2c.SRaceCarModulePart[] MainUnitInfo, zenvodor.protocol.ss2c.SRaceCarModulePart[] SubUnitInfo, SRaceCarColorInfo colorInfo)
    {
        m_UniID = UniID;
        m_CarID = CarID;
        m_Color = CarColor;
        m_ColorInfo = colorInfo;

        if (MainUnitInfo != null)
        {
            for (int i = 0; i < MainUnitInfo.Length; i++)
            {
                m_MainUnit[i] = new DataUnitInfo(MainUnitInfo[i].type_idx, MainUnitInfo[i].exp, i);
            }
        }
        if (SubUnitInfo != null)
        {
            for (int i = 0; i < SubUnitInfo.Length; i++)
            {
                m_SubUnit[i] = new DataUnitInfo(SubUnitInfo[i].type_idx, SubUnitInfo[i].exp, i);
            }
        }
    }

    /// <summary>
    /// Pos is a flat index over main slots then sub slots. With 3 main units, Pos 2 gives
    /// m_MainUnit[2] and Pos 4 gives m_SubUnit[1]; a slot that was never filled throws
    /// KeyNotFoundException.
    /// </summary>
    public DataUnitInfo GetUnitInfoWithPos(int Pos)
    {
        if (Pos >= m_MainUnit.Count)
            return m_SubUnit[Pos - m_MainUnit.Count];
        else
            return m_MainUnit[Pos];
    }

    /// <summary>
    /// Mutates the existing DataUnitInfo in place, so the slot must already exist; m_Pos is left as
    /// it was.
    /// </summary>
    public void UpdateMainUnitInfo(int Pos, zenvodor.protocol.ss2c.SRaceCarModulePart UnitInfo)
    {
        m_MainUnit[Pos].m_ID = UnitInfo.type_idx;
        m_MainUnit[Pos].m_Exp = UnitInfo.exp;
    }

    public void UpdateSubUnitInfo(int Pos, zenvodor.protocol.ss2c.SRaceCarModulePart UnitInfo)
    {
        m_SubUnit[Pos].m_ID = UnitInfo.type_idx;
        m_SubUnit[Pos].m_Exp = UnitInfo.exp;
    }

    /// <summary>
    /// Body and Rim share the body_rim group: Body writes color_1 and Rim writes color_2, both from
    /// info.color_1, and either one overwrites the shared ageing_time. The other positions copy
    /// both colours. A pos outside these cases changes nothing, and m_ColorInfo must be non-null.
    /// </summary>
    public void UpdatePaintInfo(int pos, PaintRaceCarElemClientInfo info)
    {
        ERaceCarColorPosition eRaceColorPosition = (ERaceCarColorPosition)pos;
        switch (eRaceColorPosition)
        {
            case ERaceCarColorPosition.RaceCarColorPosition_Body:
                m_ColorInfo.body_rim.color_1 = info.color_1;
                m_ColorInfo.body_rim.ageing_time = info.ageing_time;
                break;
            case ERaceCarColorPosition.RaceCarColorPosition_Rim:
                m_ColorInfo.body_rim.color_2 = info.color_1;
                m_ColorInfo.body_rim.ageing_time = info.ageing_time;
                break;
            case ERaceCarColorPosition.RaceCarColorPosition_Both_Sides:
                m_ColorInfo.both_sides.color_1 = info.color_1;
                m_ColorInfo.both_sides.color_2 = info.color_2;
                m_ColorInfo.both_sides.ageing_time = info.ageing_time;
                break;
            case ERaceCarColorPosition.RaceCarColorPosition_Front_Cover:
                m_ColorInfo.front_cover.color_1 = info.color_1;
                m_ColorInfo.front_cover.color_2 = info.color_2;
                m_ColorInfo.front_cover.ageing_time = info.ageing_time;
                break;
            case ERaceCarColorPosition.RaceCarColorPosition_Top:
                m_ColorInfo.top.color_1 = info.color_1;
                m_ColorInfo.top.color_2 = info.color_2;
                m_ColorInfo.top.ageing_time = info.ageing_time;
                break;
            case ERaceCarColorPosition.RaceCarColorPosition_Back_Cover:
                m_ColorInfo.back_cover.color_1 = info.color_1;
                m_ColorInfo.back_cover.color_2 = info.color_2;
                m_ColorInfo.back_cover.ageing_time = info.ageing_time;
                break;
            
        }
    }

    /// <summary>
    /// Body and Rim both return body_rim, so the caller picks color_1 or color_2; unknown positions
    /// return null. The stored group object itself is returned, so edits to it change this car's
    /// colour.
    /// </summary>
    public SRaceCarColorGroup getPaintInfo(int pos)
    {
        ERaceCarColorPosition eRaceColorPosition = (ERaceCarColorPosition)pos;
        switch (eRaceColorPosition)
        {
            case ERaceCarColorPosition.RaceCarColorPosition_Body:
                return m_ColorInfo.body_rim;
            case ERaceCarColorPosition.RaceCarColorPosition_Rim:
                return m_ColorInfo.body_rim;
            
            case ERaceCarColorPosition.RaceCarColorPosition_Both_Sides:
                return m_ColorInfo.both_sides;
            case ERaceCarColorPosition.RaceCarColorPosition_Front_Cover:
                return m_ColorInfo.front_cover;
            case ERaceCarColorPosition.RaceCarColorPosition_Top:
                return m_ColorInfo.top;
            case ERaceCarColorPosition.RaceCarColorPosition_Back_Cover:
                return m_ColorInfo.back_cover;
        }
        return null;
    }
}


public class DataUserCarPort : DataUserBase
{
    /// <summary>
    /// Holds a unique instance id, not a template id; stays 0 until a car list or a car addition
    /// arrives.
    /// </summary>
    public UInt64 m_CurrentSelectCarID = 0;
    bool IsRefreshCurrentCar = false;

    //修改为UniID作为key值
    public Dictionary<UInt64, DataCarInfo> m_CarPortInfo = new Dictionary<UInt64, DataCarInfo>();
    /// <summary>
    /// Configs of cars whose cup threshold was crossed; appended by OnHandleUpdateCup and emptied
    /// only by ClearUnlockCarInfo or SetIsInit(false).
    /// </summary>
    public List<CarConfigInfo> unlockCars = new List<CarConfigInfo>();
    /// <summary>
    /// Passing false discards all cars and pending unlocks so the next car list rebuilds the store
    /// from scratch; passing true keeps the data.
    /// </summary>
    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        if (IsInit == false)
        {
            m_CarPortInfo.Clear();
            unlockCars.Clear();
        }
    }

    /// <summary>
    /// The listen key is the base change event id plus the attribute enum value, so only
    /// accumulated cup changes reach OnHandleUpdateCup.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(WebEvent.kMSGIDX_RACE_CAR_LIST,//主动请求车辆信列表(注册)；登陆时返回;登陆、通知赛车派致
                OnHandleReceiveCarList);
        RegistEvent(WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE,//更新赛车涂装
                OnHandleCarPaintUpdate);
        RegistEvent(WebEvent.kMSGIDX_RACE_CAR_ADD, //添加赛车
                OnHandeAddCar);
        RegistEvent(WebEvent.kMSGIDX_REP_MARKET_RESULT,//购买结果
                OnHandleBuyCarResult);
        RegistEvent(WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT,//道具操作结果（升遍历数据刷新与删除数据时刷新）
                OnHandleReceiveUpdateItemInfo);

        //监听车辆解锁
        RegistListen(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)BaseProto.ECharAttrType.kCharAttr_accum_cup, OnHandleUpdateCup);
    }

    /// <summary>
    /// Mirrors OnEnable pair by pair with the same delegates, so every handler registered there is
    /// removed here.
    /// </summary>
    void OnDisable()
    {
        UnRegistEvent(WebEvent.kMSGIDX_RACE_CAR_LIST,//主动请求车辆信列表(注册)；登陆时返回;登陆、通知赛车派致
                OnHandleReceiveCarList);
        UnRegistEvent(WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE,//更新赛车涂装
                OnHandleCarPaintUpdate);
        UnRegistEvent(WebEvent.kMSGIDX_RACE_CAR_ADD, //添加赛车
               OnHandeAddCar);
        UnRegistEvent(WebEvent.kMSGIDX_REP_MARKET_RESULT,//购买结果
                OnHandleBuyCarResult);
        UnRegistEvent(WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT,//道具操作结果（升遍历数据刷新与删除数据时刷新）
                OnHandleReceiveUpdateItemInfo);

        //监听车辆解锁
        UnRegistListen(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)BaseProto.ECharAttrType.kCharAttr_accum_cup, OnHandleUpdateCup);
    }

    object OnHandleBuyCarResult(object pSender)
    {


        return null;
    }

    #region 操作道具
    /// <summary>
    /// Applies the first amount elements of the result by op_type. Only elements whose unit is a
    /// car already in m_CarPortInfo are applied; others are ignored. Group_Main selects the main
    /// slot map and every other group the sub slot map.
    /// </summary>
    object OnHandleReceiveUpdateItemInfo(object pSender)
    {//参考服务器Function_Item::page_event_active
        RepItemOperationResult operationResult = pSender as RepItemOperationResult;

        ItemAction action = operationResult.action;

        for (int i = 0; i < operationResult.amount; i++)
        {
            RepItemOperationResultElem elemResult = operationResult.elems[i];
            LogManager.Log("操作类型为：" + (int)elemResult.op_type);
            switch (elemResult.op_type)
            {
                case ItemOperationType.Type_Add:
                    // Equips an item onto a car slot; the tip and sound fire once per added
                    // element, not once per message.
                    if (elemResult.add_item.unitID.type == UnitType.kUnit_Car)
                    {//赛车
                        if (m_CarPortInfo.ContainsKey(elemResult.add_item.unitID.innerUnion.car.car_idx))
                        {
                            DataCarInfo carData = m_CarPortInfo[elemResult.add_item.unitID.innerUnion.car.car_idx];

                            SRaceCarModulePart UpdateInfo = new SRaceCarModulePart();
                            UpdateInfo.type_idx = elemResult.add_item.item_info.item_type_idx;
                            UpdateInfo.exp = elemResult.add_item.item_info.exp;
                            // An amount of 0 means the slot was emptied, so type 0 and exp 0 are
                            // stored instead of the item's id.
                            if (elemResult.add_item.item_info.amount == 0)
                            {//没有数据时，则发送数据0进去
                                UpdateInfo.type_idx = 0;
                                UpdateInfo.exp = 0;
                            }
                            if ((ItemGroupID)elemResult.add_item.item_info.group == ItemGroupID.Group_Main)
                            {
                                carData.UpdateMainUnitInfo(elemResult.add_item.item_info.slot_idx, UpdateInfo);
                            }
                            else
                            {
                                carData.UpdateSubUnitInfo(elemResult.add_item.item_info.slot_idx, UpdateInfo);
                            }
                            m_CarPortInfo[elemResult.add_item.unitID.innerUnion.car.car_idx] = carData;
                            //装备成功
                            SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("提示", "装备成功！", new string[] { "确定" }));

                            SoundManager.Singleton().m_SoundEffect.Play("Button_Upgrade");
                        }
                    }
                    break;
                // The message carries no experience, so exp is reset to 0; the upgrade sound plays
                // only for main units while EVENT_UNPACK_SUB_UNIT is sent for both groups.
                case ItemOperationType.Type_Amount:
                    if (elemResult.update_amount.obj_id.type == UnitType.kUnit_Car)
                    {//主单元升级
                        if (m_CarPortInfo.ContainsKey(elemResult.update_amount.obj_id.innerUnion.car.car_idx))
                        {
                            DataCarInfo carData = m_CarPortInfo[elemResult.update_amount.obj_id.innerUnion.car.car_idx];

                            SRaceCarModulePart UpdateInfo = new SRaceCarModulePart();
                            UpdateInfo.type_idx = elemResult.update_amount.item_type_idx;
                            UpdateInfo.exp = 0;
                            if (elemResult.update_amount.stackable_count == 0)
                            {//没有数据时，则发送数据0进去
                                UpdateInfo.type_idx = 0;
                                UpdateInfo.exp = 0;
                            }
                            if (elemResult.update_amount.group == ItemGroupID.Group_Main)
                            {
                                carData.UpdateMainUnitInfo(elemResult.update_amount.slot, UpdateInfo);
                                SoundManager.Singleton().m_SoundEffect.Play("Button_Upgrade");
                            }
                            else
                            {
                                carData.UpdateSubUnitInfo(elemResult.update_amount.slot, UpdateInfo);
                            }
                            m_CarPortInfo[elemResult.update_amount.obj_id.innerUnion.car.car_idx] = carData;
                            SendEvent(GameEvent.EventPart.EVENT_UNPACK_SUB_UNIT);
                        }
                    }

                    break;
                // Sells leave the car data unchanged.
                case ItemOperationType.Type_Sell:
                    break;
                // A unit replaced in its slot, which is how upgrades and star-ups arrive.
                case ItemOperationType.Type_Replace:
                    {
                        int type = (int)elemResult.item_data.unitID.type;
                        if (elemResult.item_data.unitID.type == UnitType.kUnit_Car)
                        {//赛车
                            if (m_CarPortInfo.ContainsKey(elemResult.item_data.unitID.innerUnion.car.car_idx))
                            {
                                DataCarInfo carData = m_CarPortInfo[elemResult.item_data.unitID.innerUnion.car.car_idx];

                                SRaceCarModulePart UpdateInfo = new SRaceCarModulePart();
                                UpdateInfo.type_idx = elemResult.item_data.item_info.item_type_idx;
                                UpdateInfo.exp = elemResult.item_data.item_info.exp;
                                if (elemResult.item_data.item_info.amount == 0)
                                {//没有数据时，则发送数据0进去
                                    UpdateInfo.type_idx = 0;
                                    UpdateInfo.exp = 0;
                                }
                                //埋点：判断升级或升星的路径
                                compareInfo(((ItemGroupID)elemResult.item_data.item_info.group == ItemGroupID.Group_Main ? carData.m_MainUnit : carData.m_SubUnit)[(int)elemResult.item_data.item_info.slot_idx].m_ID, elemResult.item_data.item_info.item_type_idx, (ItemGroupID)elemResult.item_data.item_info.group);
                                if ((ItemGroupID)elemResult.item_data.item_info.group == ItemGroupID.Group_Main)
                                {
                                    carData.UpdateMainUnitInfo(elemResult.item_data.item_info.slot_idx, UpdateInfo);
                                }
                                else
                                {
                                    carData.UpdateSubUnitInfo(elemResult.item_data.item_info.slot_idx, UpdateInfo);
                                }
                                m_CarPortInfo[elemResult.item_data.unitID.innerUnion.car.car_idx] = carData;

                            }
                        }
                        break;
                    }
            }
        }
        return null;
    }

    /// <summary>
    /// 埋点. 判断部件是升级还是升星的埋点
    /// </summary>
    /// <param name="old_id"></param>
    /// <param name="new_id"></param>
    /// <param name="group"></param>
    void compareInfo(uint old_id, uint new_id, ItemGroupID group)
    {
        if (group == ItemGroupID.Group_Main)
        {
            if (new_id != old_id)
            {
                SendEvent(GameEvent.EventPart.EVENT_UP_STAR_MAIN_UNIT);
                SoundManager.Singleton().m_SoundEffect.Play("Button_UpSuccess");
            }
        }
        else
        {
            if (new_id != old_id)
            {
                SubUnitConfigInfo subUnitconfigInfo = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(old_id);
                if (subUnitconfigInfo != null && subUnitconfigInfo.StarsUp_Paper_Value > 0)
                {
                    SendEvent(GameEvent.EventPart.EVENT_UP_STAR_SUB_UNIT);
                }
                else
                {
                    SendEvent(GameEvent.EventPart.EVENT_UP_GRADE_SUB_UNIT);
                }
                SoundManager.Singleton().m_SoundEffect.Play("Button_UpSuccess");
            }
        }
    }

    #endregion

    //Function_Car::PageEvent
    object OnHandleReceiveCarList(object pSender)
    {//初始化调用

        // The selected car id is taken from the message. Known cars are updated in place and new
        // ones added; cars stored locally but absent from the list remain. SetIsInit(true) runs
        // only after every element is processed.
        NotifyRaceCarList CarList = pSender as NotifyRaceCarList;
        m_CurrentSelectCarID = CarList.curr_race_car_idx;

        for (int i = 0; i < CarList.amount; i++)
        {
            if (m_CarPortInfo.ContainsKey(CarList.elems[i].car_idx))
            {
                m_CarPortInfo[CarList.elems[i].car_idx].UpdateCarInfo(CarList.elems[i].car_idx,
                                                                      CarList.elems[i].template_idx,
                                                                      CarList.elems[i].color,
                                                                      CarList.elems[i].modules,
                                                                      CarList.elems[i].parts,
                                                                      CarList.elems[i].colorInfo);
            }
            else
            {
                m_CarPortInfo.Add(CarList.elems[i].car_idx, new DataCarInfo(CarList.elems[i].car_idx,
                                                                             CarList.elems[i].template_idx,
                                                                             CarList.elems[i].color,
                                                                             CarList.elems[i].modules,
                                                                             CarList.elems[i].parts,
                                                                             CarList.elems[i].colorInfo));
            }
        }
        SetIsInit(true);
        return null;
    }
    /// <summary>
    /// paintInfo.carId must already be a key, otherwise the indexer throws KeyNotFoundException;
    /// each element is applied at its own pos.
    /// </summary>
    object OnHandleCarPaintUpdate(object pSender)
    {
        NotifyRaceCarPaintingUpdate paintInfo = (NotifyRaceCarPaintingUpdate)pSender;
        for (int i = 0; i < paintInfo.num; i++)
        {
            PaintRaceCarElemClientInfo info = paintInfo.infoList[i];
            m_CarPortInfo[paintInfo.carId].UpdatePaintInfo(info.pos, info);
        }
        return null;
    }

    /// <summary>
    /// The new car becomes the selection at once. Its unit ids come from the config of template
    /// car_tid, and a null config would throw. Colour is 0 with the default paint, and an existing
    /// entry is replaced with a fresh DataCarInfo, so its unit experience is lost.
    /// </summary>
    object OnHandeAddCar(object pSender)
    {//服务器发送：解锁赛车（添加赛车）
        NotifyRaceCarADD addCar = (NotifyRaceCarADD)pSender;
        m_CurrentSelectCarID = addCar.car_idx;
        uint[] MainUnit = DataConfigCar.Singleton().getCarConfigInfo(addCar.car_tid).MainUnit;
        uint[] SubUnit = DataConfigCar.Singleton().getCarConfigInfo(addCar.car_tid).SubUnit;

        if (!m_CarPortInfo.ContainsKey(addCar.car_idx))
        {
            m_CarPortInfo.Add(addCar.car_idx, new DataCarInfo(addCar.car_idx, addCar.car_tid, 0, MainUnit, SubUnit));
        }
        else
        {
            m_CarPortInfo[addCar.car_idx] = new DataCarInfo(addCar.car_idx, addCar.car_tid, 0, MainUnit, SubUnit);
        }
        return null;
    }

    object OnHandleReceiveUpdateCarInfo(object pSender)
    {
        return null;
    }

    /// <summary>
    /// Resolves the template id to the first owned car of that template; does nothing if none is
    /// owned or it is already selected. The local selection changes as the request is sent, not
    /// when a reply arrives.
    /// </summary>
    public void SwitchCar(uint CarID)
    {
        if (GetIsOwnCar(CarID))
        {
            UInt64 uniID = GetCarDataWithCarID(CarID).m_UniID;
            if (m_CurrentSelectCarID == uniID)
            {
                return;
            }
            ReqSelectRaceCar req = new ReqSelectRaceCar();
            req.car_idx = uniID;
            m_CurrentSelectCarID = req.car_idx;
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_SELECT_RACE_CAR, req);
        }
    }

    /// <summary>
    /// Linear scan matching the template id against every stored car.
    /// </summary>
    public bool GetIsOwnCar(uint CarID)
    {
        foreach (UInt64 CarUniID in m_CarPortInfo.Keys)
        {
            if (m_CarPortInfo[CarUniID].m_CarID == CarID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True if any one id in the list is owned, not all of them; an empty list returns false.
    /// </summary>
    public bool GetIsOwnCarList(List<uint> CarIDList)
    {
        for (int i = 0; i < CarIDList.Count; i++)
        {
            foreach (UInt64 CarUniID in m_CarPortInfo.Keys)
            {
                if (m_CarPortInfo[CarUniID].m_CarID == CarIDList[i])
                    return true;
            }
        }
        return false;
    }

    public int GetCarCount()
    {
        return m_CarPortInfo.Count;
    }

    /// <summary>
    /// Counts keys in Dictionary enumeration order, which the library does not specify; a negative
    /// or too large Pos returns null.
    /// </summary>
    public DataCarInfo GetCarDataWithPos(int Pos)
    {
        int TmpPos = 0;
        foreach (UInt64 CarID in m_CarPortInfo.Keys)
        {
            if (TmpPos == Pos)
            {
                return m_CarPortInfo[CarID];
            }
            else
                TmpPos++;
        }
        return null;
    }

    //以UniID作为关键值
    public DataCarInfo GetCarDataWithUniID(UInt64 UniID)
    {
        if (m_CarPortInfo.ContainsKey(UniID))
            return m_CarPortInfo[UniID];
        return null;
    }
    /// <summary>
    /// Returns null before any selection (id 0 is not a key) or when the selected id is not stored.
    /// </summary>
    public DataCarInfo GetCurCarData()
    {
        if (m_CarPortInfo.ContainsKey(m_CurrentSelectCarID))
        {
            return m_CarPortInfo[m_CurrentSelectCarID];
        }
        else
            return null;
    }
    /// <summary>
    /// If several cars share the template, the first in enumeration order is returned.
    /// </summary>
    public DataCarInfo GetCarDataWithCarID(uint CarID)
    {
        foreach (UInt64 CarUniID in m_CarPortInfo.Keys)
        {
            if (m_CarPortInfo[CarUniID].m_CarID == CarID)
            {
                return m_CarPortInfo[CarUniID];
            }
        }
        return null;
    }

    /// <summary>
    /// No check that the id is stored; GetCurCarData then returns null.
    /// </summary>
    public void SetCurrentSelectCarID(UInt64 CarID)
    {
        m_CurrentSelectCarID = CarID;
    }

    public UInt64 GetCurrentSelectCarID()
    {
        return m_CurrentSelectCarID;
    }

    /// <summary>
    /// Counts buyable template ids not yet owned; a duplicate id in the config list is counted once
    /// per occurrence.
    /// </summary>
    public int GetCouldBuyCarCount()
    {
        List<uint> CouldBuyCarList = DataConfigCar.Singleton().GetCouldBuyCaList();
        int RetCount = 0;
        for (int i = 0; i < CouldBuyCarList.Count; i++)
        {
            if (!GetIsOwnCar(CouldBuyCarList[i]))
                RetCount++;
        }
        return RetCount;
    }

    /// <summary>
    /// pSender carries the old cup total and the new one is read from the user info. Only not yet
    /// owned cars with UnlockType 1 and a nonzero UnlockValue are checked. A car unlocks when the
    /// threshold is crossed, e.g. oldCup 90, cup 120, UnlockValue 100. The loop stops at the first
    /// match, so at most one car is added per update.
    /// </summary>
    object OnHandleUpdateCup(object pSender)
    {
        uint oldCup = (uint)pSender;
        uint cup = DataUserManager.Singleton().GetUserInfo().cup;

        foreach(CarConfigInfo info in DataConfigCar.Singleton().infoDic.Values)
        {
            if (info.UnlockType != 1)
                continue;
            if (info.UnlockValue == 0)
                continue;
            if (GetIsOwnCar(info.TypeId))
                continue;

            if (oldCup < info.UnlockValue && cup >= info.UnlockValue)
            {
                unlockCars.Add(info);
                break;
            }
        }

        LogManager.Log("奖杯更新：oldCup:" + oldCup + " newCup:" + cup + " 解锁车辆数：" + unlockCars.Count);
        return null;
    }
    /// <summary>
    /// Consumers call this once the unlocked cars have been shown, since nothing else empties the
    /// list while initialised.
    /// </summary>
    public void ClearUnlockCarInfo()
    {
        unlockCars.Clear();
    }
}
