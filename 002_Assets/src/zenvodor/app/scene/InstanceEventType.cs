namespace zenvodor.app.scene
{
    // Sent as a byte. NotifyInstanceInfoUpdate reads the result after ET_ING_COMBAT_CALC and the quitter after
    // ET_ING_PLAYER_QUIT, which GameSceneMainPVP handles as RaceOver and RaceQuit: the same values.
    public enum InstanceEventType
    {
        ET_ING_COMBAT_CALC = 0,
        ET_ING_PLAYER_QUIT = 1,
        /// <summary>
        /// Values are explicit because the aliases share 0 and 1. A new member needs an unused
        /// number, 6 or above.
        /// </summary>
        ET_INVALID = 2,
        InstanceEventType_RaceOver = ET_ING_COMBAT_CALC,
        InstanceEventType_RaceQuit = ET_ING_PLAYER_QUIT,
        InstanceEventType_RaceStart = 3,
        InstanceEventType_ReadyToOver = 4,
        USER_QUIT = 5,
    }
}
