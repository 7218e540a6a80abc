namespace zenvodor.app.rank
{
    /**
    @brief 排行时间类型
    */
    public enum ERankTimeType
    {
    }
}
