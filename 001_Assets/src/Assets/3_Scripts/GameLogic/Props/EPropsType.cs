// Kind of prop on the road.
public enum EPropsType
{
    AddGold,
    AddNo2,
    Fix,
    SpeedUP_1,
    SpeedUP_2,
    SpeedUP_3,
    AddTime,
    AddLap,
    AddCollide,
    AddMissile,
    OilDrum,
    Mission,
    MissionBoss,
    NoHurt,
    MoFang,
    RandomProps,
    Box,
    Virtual,
}
