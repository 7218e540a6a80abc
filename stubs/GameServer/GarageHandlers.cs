// Stand-in for the game's server: the garage (levelling up a car's main parts, painting, choosing the current car), in
// the layouts that the game's c2ss/ss2c classes write and read. Costs come from the tables the client reads too
// (Resources/Car.xml, MainUnit.xml, CarPaint.xml, CarPaintDefault.xml, Item.xml).
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;
using zenvodor.app.item;

public static class GarageHandlers
{
    // ResourceType (client): 3 diamonds (the character's Gold), 4 coins (Copper), 8 materials (items in the bag).
    const int ResDiamond = 3;
    const int ResCoin = 4;
    const int ResMaterial = 8;

    static readonly Dictionary<string, Dictionary<string, XmlElement>> s_Tables = new Dictionary<string, Dictionary<string, XmlElement>>();

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_MAIN_THING_LEVELUP, ReqMainThingLevelUp);
        server.Handle((ushort)EventWebEnum.KMSGIDX_REQ_PAINT_RACE_CAR, ReqPaintRaceCar);
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_SELECT_RACE_CAR, ReqSelectRaceCar);
    }

    // The rows of a table by their key attribute(s), e.g. Row("CarPaint", "Car_ID,Path_Type", "1001,1").
    public static XmlElement Row(string table, string keys, string value)
    {
        string name = table + "/" + keys;
        Dictionary<string, XmlElement> rows;
        lock (s_Tables)
        {
            if (!s_Tables.TryGetValue(name, out rows))
            {
                rows = new Dictionary<string, XmlElement>();
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(UnityEngine.Resources.Folder, table + ".xml"));
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement row = node as XmlElement;
                    if (row == null)
                        continue;
                    List<string> key = new List<string>();
                    foreach (string attr in keys.Split(','))
                        key.Add(row.GetAttribute(attr));
                    rows[string.Join(",", key)] = row;
                }
                s_Tables[name] = rows;
            }
        }
        XmlElement result;
        rows.TryGetValue(value, out result);
        return result;
    }

    static int Int(XmlElement row, string name)
    {
        return int.Parse(row.GetAttribute(name));
    }

    // A new car comes with its main parts at their first level (Car.xml MainUnit) and its default colours
    // (CarPaintDefault.xml); its parts slots are empty.
    public static void FitOut(ServerCar car)
    {
        XmlElement carRow = Row("Car", "TypeId", car.TemplateIdx.ToString());
        if (carRow != null)
        {
            string[] mainUnits = carRow.GetAttribute("MainUnit").Split(',');
            for (int i = 0; i < mainUnits.Length && i < car.ModuleTypes.Length; ++i)
                car.ModuleTypes[i] = uint.Parse(mainUnits[i]);
        }
        XmlElement paintRow = Row("CarPaintDefault", "Car_ID", car.TemplateIdx.ToString());
        if (paintRow != null)
        {
            // groups in the order SRaceCarColorInfo reads them: body_rim, both_sides, top, front_cover, back_cover
            string[] groups = { "Body_Rim", "Both_Sides", "Top", "Front_Cover", "Back_Cover" };
            for (int i = 0; i < groups.Length; ++i)
            {
                string[] colors = paintRow.GetAttribute(groups[i]).Split(',');
                car.Colors1[i] = byte.Parse(colors[0]);
                car.Colors2[i] = byte.Parse(colors[1]);
            }
        }
    }

    static ServerCar FindCar(ServerCharacter character, ulong carIdx)
    {
        return character.Cars.Find(c => c.CarIdx == carIdx);
    }

    // c2ss.ItemMainThingLevelUp { UnitID unit_id { byte type, ulong idx }, byte group_id, ushort index, uint item_idx,
    // byte levelup_type (0 coins or diamonds, 1 materials) }. The part goes to its NextLevelID for the cost its MainUnit.xml
    // row names. Answers: the money (or the bag), then ss2c.RepItemOperationResult with the part's new type in the car's
    // main group; a refusal is ss2c.NotifyRaceCarOptResult { int result (ERaceCarOptResultInfo) }.
    static void ReqMainThingLevelUp(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        zenvodor.app.unit.UnitID unitId = new zenvodor.app.unit.UnitID();
        unitId.FromBin(bin);
        byte group;
        ushort index;
        uint itemIdx;
        byte levelUpType;
        bin.Get_(out group);
        bin.Get_(out index);
        bin.Get_(out itemIdx);
        bin.Get_(out levelUpType);

        ServerCar car = FindCar(character, unitId.innerUnion.car.car_idx);
        if (car == null)
        {
            client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_CarIdNOTExsit));
            return;
        }
        if (index >= car.ModuleTypes.Length)
        {
            client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrMainIndex));
            return;
        }
        XmlElement unit = Row("MainUnit", "ID", car.ModuleTypes[index].ToString());
        if (car.ModuleTypes[index] != itemIdx || unit == null || Int(unit, "NextLevelID") == 0)
        {
            client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_ItemIdNotCorrect));
            return;
        }

        int costType = Int(unit, "LevelUp_Resource_Type");
        ulong cost = (ulong)Int(unit, "LevelUp_Resource_Value");
        if (costType == ResCoin || costType == ResDiamond)
        {
            if ((costType == ResCoin ? character.Copper : character.Gold) < cost)
            {
                client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_NoMoneny));
                return;
            }
            if (costType == ResCoin)
                character.Copper -= cost;
            else
                character.Gold -= cost;
            client.Reply(ShopHandlers.MoneyModification(character));
        }
        else if (costType == ResMaterial)
        {
            uint materialIdx = (uint)Int(unit, "LevelUp_Param_ID");
            ServerItem material = character.Items.Find(i => i.ItemTypeIdx == materialIdx);
            uint worth = MaterialWorth(materialIdx);
            if (levelUpType != 1 || material == null || worth == 0 || (ulong)material.Amount * worth < cost)
            {
                client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_NoMoneny));
                return;
            }
            material.Amount -= (ushort)((cost + worth - 1) / worth);
            if (material.Amount == 0)
                character.Items.Remove(material);
            client.Server.GetHandler((ushort)EventWebEnum.kMSGIDX_REQ_ITEM_QUERYBAG)(client, null);
        }

        car.ModuleTypes[index] = (uint)Int(unit, "NextLevelID");
        car.ModuleExps[index] = 0;

        // ss2c.RepItemOperationResult { byte action, ushort amount, elems of 27 bytes { byte op_type (DATA_CHANGE),
        // UnitID, byte group, NotifyItemListElem { ushort slot_idx, uint item_type_idx, ushort amount, uint item_flag,
        // uint exp } } }
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_ITEM_OPERATION_RESULT);
        ba.Put((byte)ItemAction.ITEM_ACTION_NONE);
        ba.Put((ushort)1);
        ba.Put((byte)ItemOperationType.ITEM_OPERATION_TYPE_DATA_CHANGE);
        ba.Put(unitId.ToBin());
        ba.Put((byte)ItemGroupID.Group_Main);
        ba.Put(index);
        ba.Put(car.ModuleTypes[index]);
        ba.Put((ushort)1);
        ba.Put((uint)0);
        ba.Put(car.ModuleExps[index]);
        client.Reply(ServerPacket.End(ba));
        ActivityHandlers.OnPartUpgraded(client);
    }

    // What one material item counts for (Item.xml Function_Value of the ITEM_FUN_TYPE_SWALLOW_UP_EXP function).
    internal static uint MaterialWorth(uint itemIdx)
    {
        XmlElement item = Row("Item", "ID", itemIdx.ToString());
        if (item == null)
            return 0;
        string[] types = item.GetAttribute("Function_Type").Split(',');
        string[] values = item.GetAttribute("Function_Value").Split(',');
        for (int i = 0; i < types.Length && i < values.Length; ++i)
            if (types[i] == ((int)ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP).ToString())
                return uint.Parse(values[i]);
        return 0;
    }

    // c2ss.ReqPaintRaceCar { ulong carId, ushort num, elems { byte pos (1 body .. 6 back cover), uint decals_rule_idx,
    // uint color_rule_idx } }; each rule index is car * 100000 + pos * 1000 + colour (or decal). Each painted position
    // costs its CarPaint.xml row. Answers: the money, ss2c.NotifyRaceCarPaintingUpdate { byte isOver, ulong carId,
    // ushort num, elems { byte pos, byte color_1, byte color_2, uint ageing_time } }, then NotifyRaceCarOptResult.
    static void ReqPaintRaceCar(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ulong carId;
        ushort num;
        bin.Get_(out carId);
        bin.Get_(out num);
        byte[] positions = new byte[num];
        uint[] decals = new uint[num];
        uint[] colors = new uint[num];
        for (int i = 0; i < num; ++i)
        {
            bin.Get_(out positions[i]);
            bin.Get_(out decals[i]);
            bin.Get_(out colors[i]);
        }

        ServerCar car = FindCar(character, carId);
        if (car == null)
        {
            client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_CarIdNOTExsit));
            return;
        }
        ulong coins = 0;
        ulong diamonds = 0;
        for (int i = 0; i < num; ++i)
        {
            XmlElement paint = Row("CarPaint", "Car_ID,Path_Type", car.TemplateIdx + "," + positions[i]);
            if (paint == null)
            {
                client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrRequst));
                return;
            }
            if (Int(paint, "Cost_Type") == ResCoin)
                coins += (ulong)Int(paint, "Cost_Value");
            else if (Int(paint, "Cost_Type") == ResDiamond)
                diamonds += (ulong)Int(paint, "Cost_Value");
        }
        if (character.Copper < coins || character.Gold < diamonds)
        {
            client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_NoMoneny));
            return;
        }
        character.Copper -= coins;
        character.Gold -= diamonds;
        client.Reply(ShopHandlers.MoneyModification(character));

        // position -> colour group in SRaceCarColorInfo's order (body_rim, both_sides, top, front_cover, back_cover)
        int[] groupOfPos = { 0, 0, 0, 1, 3, 2, 4 };
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_RACE_CAR_PAINTING_UPDATE);
        ba.Put((byte)1);
        ba.Put(carId);
        ba.Put(num);
        for (int i = 0; i < num; ++i)
        {
            int g = groupOfPos[positions[i]];
            byte color1, color2;
            if (positions[i] == 1)
            {
                car.Colors1[g] = (byte)(colors[i] % 1000);
                color1 = car.Colors1[g];
                color2 = car.Colors2[g];
            }
            else if (positions[i] == 2)
            {
                car.Colors2[g] = (byte)(colors[i] % 1000);
                color1 = car.Colors2[g];   // the client reads the rim's colour from color_1
                color2 = 0;
            }
            else
            {
                car.Colors1[g] = (byte)(decals[i] % 1000);
                car.Colors2[g] = (byte)(colors[i] % 1000);
                color1 = car.Colors1[g];
                color2 = car.Colors2[g];
            }
            ba.Put(positions[i]);
            ba.Put(color1);
            ba.Put(color2);
            ba.Put(car.AgeingTimes[g]);
        }
        client.Reply(ServerPacket.End(ba));
        client.Reply(OptResult(ERaceCarOptResultInfo.ERaceCarOptResultInfo_Success));
    }

    // c2ss.ReqSelectRaceCar { ulong car_idx }: the character's current car, if it owns it (no answer).
    static void ReqSelectRaceCar(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        ulong carIdx;
        bin.Get_(out carIdx);
        if (FindCar(character, carIdx) != null)
            character.CurrentCarIdx = carIdx;
    }

    static byte[] OptResult(ERaceCarOptResultInfo result)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_RACE_CAR_OPT_RESULT);
        ba.Put((int)result);
        return ServerPacket.End(ba);
    }
}
