/*
 * PartType_NONE is set to 0, then Cpu is 1 and Power is 2.
 */
namespace zenvodor.app.item
{
    public enum PartType
    {
        PartType_NONE = 0,
        PartType_Cpu,
        PartType_Power,
    }
}
