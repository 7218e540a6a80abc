// Kind of car in a race.
public enum ECarType
{
    Player,
    AI,
    NPC,
    Rob,
    Pursue,
}
