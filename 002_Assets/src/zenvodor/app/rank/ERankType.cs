namespace zenvodor.app.rank
{
    /**
    @brief 排行类型
    */
    public enum ERankType
    {
    }
}
