/**
@brief 角色属性字段 (同 UnitModType)
*/
public enum Res2CS_CHARINFO_FIELD
{
    WAR_FLEET_ID = 10,
}
