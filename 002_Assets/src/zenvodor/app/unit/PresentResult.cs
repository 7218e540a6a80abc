/*
 * Gift results: 0-2 by declaration order, then 5 and 6. The lowercase and title-case names alias
 * 0, 1 and 2, and no name has the value 3 or 4.
 */
namespace zenvodor.app.unit
{
    public enum PresentResult
    {
        PRESENT_RESULT_SUCESS = 0,
        AlreadyPresent,
        BeGivenFull,
        already_present = AlreadyPresent,
        full_reciver = BeGivenFull,
        myself_not_exit = 5,
        receiver_not_exit,
        Success = PRESENT_RESULT_SUCESS,
        success = PRESENT_RESULT_SUCESS,
    }
}
