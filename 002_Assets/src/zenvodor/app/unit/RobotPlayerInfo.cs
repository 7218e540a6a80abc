/*
 * Reads a robot opponent: uint robot_id, name of length 25, avatar byte, and car template index
 * and car score as uints. Its girl list follows, as a byte count and that many entries.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 机器人玩家
    */
    public class RobotPlayerInfo
    {
        public uint robot_id;
        public string name = string.Empty;
        public byte avatar_idx;
        public uint car_tmp_idx;
        public uint car_score;
        public BinLookCarGirlData car_gril_data = new BinLookCarGirlData();

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out robot_id);
            name = bin.GetStringData(25);
            bin.Get_(out avatar_idx);
            bin.Get_(out car_tmp_idx);
            bin.Get_(out car_score);
            car_gril_data.FromBin(bin);
        }
    }
}
