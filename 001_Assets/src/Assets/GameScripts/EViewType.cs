// Camera view of a race mode.
public enum EViewType
{
    PVPFighting,
    GrandPrix,
}
