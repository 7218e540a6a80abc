/*
 * RCOR_OK is set to 0, and the rest follow from 1 in declaration order, ending with eRACE_OPT_ERR
 * at 11.
 */
namespace zenvodor.app.item
{
    public enum ERaceCarOptResult
    {
        RCOR_OK = 0,
        RCOR_CANT_CHANGE_CAR_IN_RACE,
        RCOR_CAR_PART_PARAM_MAX,
        RCOR_ENGINE_BOOST_NOT_MATCH,
        RCOR_EQP_BEEN_EQUIPED,
        RCOR_NO_EQP_ON_CAR,
        RCOR_NO_SUCH_CAR,
        RCOR_NO_SUCH_GROUP,
        RCOR_NO_SUCH_SLOT,
        RCOR_SLOT_EMPTY,
        RCOR_UNSUPPORT_ITEM_TP,
        eRACE_OPT_ERR,
    }
}
