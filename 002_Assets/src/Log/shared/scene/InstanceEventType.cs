namespace zenvodor.app.scene
{
    public enum InstanceEventType
    {
        ET_ING_COMBAT_CALC,
        ET_ING_PLAYER_QUIT,
        ET_INVALID,
        InstanceEventType_RaceOver,
        InstanceEventType_RaceQuit,
        InstanceEventType_RaceStart,
        InstanceEventType_ReadyToOver,
        USER_QUIT,
    }
}
