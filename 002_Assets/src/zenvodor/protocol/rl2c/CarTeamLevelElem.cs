/*
 * One row of the car team level ranking, read in order from the shared reader: index, 19-byte
 * name, level byte, funds, leader id, and 25-byte leader name.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.rl2c
{
    /**
    @brief 车队等级排行项
    */
    public class CarTeamLevelElem
    {
        public uint car_team_idx;
        public string name = string.Empty;
        public byte lv;
        public uint funds;
        public uint leader_id;
        public string leader_name = string.Empty;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out car_team_idx);
            name = bin.GetStringData(19);
            bin.Get_(out lv);
            bin.Get_(out funds);
            bin.Get_(out leader_id);
            leader_name = bin.GetStringData(25);
        }
    }
}
