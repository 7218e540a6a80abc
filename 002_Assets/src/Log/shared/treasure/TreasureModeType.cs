namespace zenvodor.app.treasure
{
    public enum TreasureModeType
    {
        TREASURE_MODE_DIAMOND,
        TREASURE_MODE_FREE_COPPER,
        TREASURE_MODE_HONOR,
        TYPE_1,
        TYPE_2,
    }
}
