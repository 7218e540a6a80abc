/*
 * Each member is a separate bit, so several can be OR-ed into one value: OP_MOVE | OP_START_ITEM
 * is 129.
 */
namespace zenvodor.app.scene
{
    /**
    @brief PVP 同步包中的赛车操作, 按位组合
    */
    public enum CarOPType
    {
        OP_MOVE = 1 << 0,
        OP_START_DRIFT = 1 << 1,
        OP_END_DRIFT = 1 << 2,
        OP_CLEAR_SPEEDUP = 1 << 3,
        OP_ADD_SPEEDUP_ONE = 1 << 4,
        OP_ADD_SPEEDUP_TWO = 1 << 5,
        OP_ADD_SPEEDUP_THREE = 1 << 6,
        OP_START_ITEM = 1 << 7,
    }
}
