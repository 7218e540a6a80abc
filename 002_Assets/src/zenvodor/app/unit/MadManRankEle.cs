/*
 * Reads one rank entry in order: uint char_idx, a name of length 25, then four uints: avatar_idx,
 * car_tmp_id, pvp_score and score. Here avatar_idx is a uint, unlike the avatar byte in the other
 * records.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 疯狂赛车排行
    */
    public class MadManRankEle
    {
        public uint char_idx;
        public string name = string.Empty;
        public uint avatar_idx;
        public uint car_tmp_id;
        public uint pvp_score;
        public uint score;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            name = bin.GetStringData(25);
            bin.Get_(out avatar_idx);
            bin.Get_(out car_tmp_id);
            bin.Get_(out pvp_score);
            bin.Get_(out score);
        }
    }
}
