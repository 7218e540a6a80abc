namespace zenvodor.app.team
{
    /**
    @brief 角色属性字段 (同 UnitModType)
    */
    public enum Fields
    {
        /// <summary>
        /// 73 must stay equal to the group field number in UnitModType.
        /// </summary>
        group = 73,
    }
}
