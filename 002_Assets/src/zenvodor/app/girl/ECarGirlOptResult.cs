/*
 * Nine results numbered 0 to 8 in declaration order, with ECarGirl_Opt_Fail at 0, the default for
 * an unset field.
 */
namespace zenvodor.app.girl
{
    public enum ECarGirlOptResult
    {
        ECarGirl_Opt_Fail,
        kResultActive,
        kResultDataBlockError,
        kResultErrorPara,
        kResultLevelUp,
        kResultMaintain,
        kResultMuchBlock,
        kResultSkillDec,
        kResultSkillInc,
    }
}
