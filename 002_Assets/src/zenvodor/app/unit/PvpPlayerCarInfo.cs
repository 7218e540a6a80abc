/*
 * Reads a PVP player and car in one pass: uint id, name of length 25, avatar byte and five uint
 * skill levels. The nested car info, paint info and girl list follow, each reading from the same
 * ByteArray.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief PVP 玩家及其赛车
    */
    public class PvpPlayerCarInfo
    {
        public uint char_idx;
        public string name = string.Empty;
        public byte avatar_idx;
        public uint reaction_level;
        public uint control_level;
        public uint drift_level;
        public uint injection_two_level;
        public uint injection_ultimate_level;
        public SRaceCarAIInfoClient car_info = new SRaceCarAIInfoClient();
        public SRaceCarColorInfo bin_car_color = new SRaceCarColorInfo();
        public BinLookCarGirlData car_gril_data = new BinLookCarGirlData();

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            name = bin.GetStringData(25);
            bin.Get_(out avatar_idx);
            bin.Get_(out reaction_level);
            bin.Get_(out control_level);
            bin.Get_(out drift_level);
            bin.Get_(out injection_two_level);
            bin.Get_(out injection_ultimate_level);
            // The nested readers must run in this order, since each picks up where the previous
            // one stopped.
            car_info.FromBin(bin);
            bin_car_color.FromBin(bin);
            car_gril_data.FromBin(bin);
        }

        /// <summary>
        /// Read-only alias of char_idx.
        /// </summary>
        public uint char_id
        {
            get { return char_idx; }
        }
    }
}
