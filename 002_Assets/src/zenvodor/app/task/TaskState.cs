/*
 * Task states numbered from 0: SUCCESS is 0, and the rest count up 1-5.
 */
namespace zenvodor.app.task
{
    public enum TaskState
    {
        SUCCESS = 0,
        eTASK_INVALID,
        kTaskStateCanGet,
        kTaskStateCancel,
        kTaskStateDoing,
        kTaskStateFinish,
    }
}
