namespace zenvodor.app.treasure
{
    /**
    @brief 夺宝结果
    */
    public enum TreasureResultType
    {
    }
}
