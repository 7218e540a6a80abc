// Stand-in for the game's server: the character's cars, in the layouts that the game's ss2c classes read.
using Net;

public static class CarHandlers
{
    // ss2c.NotifyRaceCarList { byte is_over, ulong curr_race_car_idx, ushort amount, SRaceCarObjInfoClient[] {
    // ulong car_idx, uint template_idx, 5 modules and 5 parts { uint type_idx, uint exp }, SRaceCarColorInfo
    // (5 groups { byte color_1, byte color_2, uint ageing_time }) } }.
    public static byte[] RaceCarList(ServerCharacter character)
    {
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_RACE_CAR_LIST);
        ba.Put((byte)1);
        ba.Put(character.CurrentCarIdx);
        ba.Put((ushort)character.Cars.Count);
        foreach (ServerCar car in character.Cars)
        {
            ba.Put(car.CarIdx);
            ba.Put(car.TemplateIdx);
            for (int i = 0; i < 5; ++i)
            {
                ba.Put(car.ModuleTypes[i]);
                ba.Put(car.ModuleExps[i]);
            }
            for (int i = 0; i < 5; ++i)
            {
                ba.Put(car.PartTypes[i]);
                ba.Put(car.PartExps[i]);
            }
            for (int i = 0; i < 5; ++i)
            {
                ba.Put(car.Colors1[i]);
                ba.Put(car.Colors2[i]);
                ba.Put(car.AgeingTimes[i]);
            }
        }
        return ServerPacket.End(ba);
    }
}
