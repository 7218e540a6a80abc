/*
 * Unit kinds as numbers: player is 1 and car is 2; every other member is an alias of one of these
 * two values.
 */
namespace zenvodor.app.unit
{
    /**
    @brief 单位类型
    */
    public enum UnitType
    {
        UNIT_PLAYER = 1,
        UNIT_CAR = 2,
        UT_PLAYER = UNIT_PLAYER,
        UNIT_RACECAR = UNIT_CAR,
        UNIT_TYPE_CAR = UNIT_CAR,
        UT_RACE_CAR = UNIT_CAR,
        kUnit_Car = UNIT_CAR,
    }
}
