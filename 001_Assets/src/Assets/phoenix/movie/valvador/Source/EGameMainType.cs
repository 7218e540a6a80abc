// Main type of a race level, the same numbers as the level's MainType (see GameSceneManager).
public enum EGameMainType
{
    GAME_CAREER = 0,
    GreenHand = 1,
    Build = 2,
    Classics = 3,
    Rob = 5,
    PVP = 7,
    ChallengeDistance = 9,
    ChallengeDirft = 10,
    MadMan = 11,
    All = 12,
    GAME_PURSUE = 13,
    GAME_PURSUE_PVP = 14,
}
