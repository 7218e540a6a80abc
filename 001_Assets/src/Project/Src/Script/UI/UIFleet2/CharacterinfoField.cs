namespace Webwsj
{
    /// <summary>
    /// 角色信息字段: 数值即 EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER 的偏移 (同 zenvodor.app.unit.UnitModType)
    /// </summary>
    public enum CharacterinfoField
    {
        CINFO_FIELD_DIAMOND = 3,        //钻石
        CINFO_FIELD_GUILD_ID = 73,      //所在车队
    }
}
