// Main category of a race in the race config (DataConfigRace, read by name).
public enum MainType
{
    None,
    MainRace,
    ClassicRace,
}
