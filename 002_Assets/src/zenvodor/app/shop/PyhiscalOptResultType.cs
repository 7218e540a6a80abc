/*
 * Result codes for PYHISCAL operations: 0 means success, and the others count up 1-4.
 */
namespace zenvodor.app.shop
{
    public enum PyhiscalOptResultType
    {
        PYHISCAL_OPT_SUCCESSFUL = 0,
        PYHISCAL_AREADY_FULL,
        PYHISCAL_BUY_OPT_RESULT_ERR,
        PYHISCAL_NOT_ENOUGH,
        PYH_OPT_INVALID,
    }
}
