/*
 * Task update events with two values, 0 and 1; the k-prefixed names alias them.
 */
namespace zenvodor.app.task
{
    public enum TaskUpdataEvent
    {
        UPDATA_TASK_EVENT_TASK_STATE,
        UPDATE_TASK_EVENT_AWARD,
        kAccdClientAward = UPDATE_TASK_EVENT_AWARD,
        kUpdateInfo = UPDATA_TASK_EVENT_TASK_STATE,
    }
}
