// Kind of car in a race.
public enum ECarType
{
    Player,
    AI,
    NPC,
    Rob = 4,
    Pursue,
}
