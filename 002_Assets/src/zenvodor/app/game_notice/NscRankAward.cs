/*
 * Reads one byte and casts it to CompetitionType, and the cast keeps values that have no named
 * member.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 排行奖励
    */
    public class NscRankAward
    {
        public CompetitionType rank_type;

        public void FromBin(ByteArray bin)
        {
            byte _rank_type;
            bin.Get_(out _rank_type);
            rank_type = (CompetitionType)_rank_type;
        }
    }
}
