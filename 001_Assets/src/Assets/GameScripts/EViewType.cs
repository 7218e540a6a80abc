// Camera view of a race mode: the level's main type (GameSceneBase.m_MainType, EGameMainType) that the race cameras
// are sent at EVENT_FIGHT_INIT_LEVEL_FINISH and compare with their own view.
public enum EViewType : uint
{
    PVPFighting = EGameMainType.PVP,
    GrandPrix = EGameMainType.Rob,
}
