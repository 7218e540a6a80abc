/*
 * Two values: PTLUT_EXP is 0 and PTLUT_STAR is 1.
 */
namespace zenvodor.app.item
{
    public enum PartActionTypeLevelUpType
    {
        PTLUT_EXP,
        PTLUT_STAR,
    }
}
