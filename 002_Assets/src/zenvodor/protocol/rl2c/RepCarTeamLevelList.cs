/*
 * Parses one batch of the car team level ranking: a finish flag, the batch's starting rank, an
 * element count, and then that many CarTeamLevelElem rows.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.rl2c
{
    /**
    @brief 车队等级排行列表 (分批发送)
    */
    public class RepCarTeamLevelList : PackBaseSTC
    {
        public byte is_finish;
        public uint begin_ranking;
        public byte amount;
        public CarTeamLevelElem[] elems;

        public RepCarTeamLevelList()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_CAR_TEAM_RANK);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
            bin.Get_(out is_finish);
            bin.Get_(out begin_ranking);
            bin.Get_(out amount);
            // amount sets the array size and the loop bound; with 0 the array is empty, and each
            // row consumes its fields from the same reader in sequence.
            elems = new CarTeamLevelElem[amount];
            for (int i = 0; i < amount; ++i)
            {
                elems[i] = new CarTeamLevelElem();
                elems[i].FromBin(bin);
            }
        }
    }
}
