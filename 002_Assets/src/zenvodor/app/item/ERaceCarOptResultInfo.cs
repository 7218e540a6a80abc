/*
 * Values run from 0 in declaration order, so ERaceCarOptResultInfo_Success is last at 12 and not
 * 0, and an unset field reads as ERaceCarOptResultInfo_CarAlreadyExsit.
 */
namespace zenvodor.app.item
{
    public enum ERaceCarOptResultInfo
    {
        ERaceCarOptResultInfo_CarAlreadyExsit,
        ERaceCarOptResultInfo_CarIdNOTExsit,
        ERaceCarOptResultInfo_ErrItemGroup,
        ERaceCarOptResultInfo_ErrMainIndex,
        ERaceCarOptResultInfo_ErrMainUnit,
        ERaceCarOptResultInfo_ErrNoSubUnit,
        ERaceCarOptResultInfo_ErrRequst,
        ERaceCarOptResultInfo_ErrSubIndex,
        ERaceCarOptResultInfo_ErrSubUnit,
        ERaceCarOptResultInfo_ItemIdNotCorrect,
        ERaceCarOptResultInfo_NoMoneny,
        ERaceCarOptResultInfo_ServerError,
        ERaceCarOptResultInfo_Success,
    }
}
