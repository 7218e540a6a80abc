/*
 * Reads two uints in order, join_times then best_score, for a role's gold race participation.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 角色金币赛参与信息
    */
    public class CharaGoldJoinInfo
    {
        public uint join_times;
        public uint best_score;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out join_times);
            bin.Get_(out best_score);
        }
    }
}
