namespace zenvodor.app.treasure
{
    public enum TreasureModeType
    {
        /// <summary>
        /// DIAMOND is 0, so TYPE_2 is 0 and TYPE_1 is 1.
        /// </summary>
        TREASURE_MODE_DIAMOND,
        TREASURE_MODE_FREE_COPPER,
        TREASURE_MODE_HONOR,
        // The treasure-hunt screen's names for the free and the paid draw (UILotteryNew.OnClickSeizeButton).
        TYPE_1 = TREASURE_MODE_FREE_COPPER,
        TYPE_2 = TREASURE_MODE_DIAMOND,
    }
}
