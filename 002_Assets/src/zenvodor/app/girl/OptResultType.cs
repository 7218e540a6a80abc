/*
 * Seven values numbered 0 to 6, with eCarGirl_Opt_Fail at 0.
 */
namespace zenvodor.app.girl
{
    public enum OptResultType
    {
        eCarGirl_Opt_Fail,
        kGirlListAdd,
        kGirlListDel,
        kGirlListInit,
        kGirlListOpActive,
        kGirlListOpLevel,
        kGirlListUpdate,
    }
}
