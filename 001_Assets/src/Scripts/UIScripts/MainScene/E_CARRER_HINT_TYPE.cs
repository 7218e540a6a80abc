// Hint shown to the player in a career race.
public enum E_CARRER_HINT_TYPE
{
    PressWheel,
    PressBreak,
    PressNo2,
    FullNo2,
    CarFrction,
}
