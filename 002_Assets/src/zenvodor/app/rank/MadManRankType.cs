/*
 * Has a single member, Easy, with value 0.
 */
namespace zenvodor.app.rank
{
    public enum MadManRankType
    {
        Easy,
    }
}
