/*
 * Reads a byte count (0-255), then that many car records. Each is an SRaceCarAIInfoClient of one
 * template index plus six modules and six parts.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 查看他人的赛车
    */
    public class BinLookRaceCarData
    {
        public byte count;
        public SRaceCarAIInfoClient[] cars;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out count);
            cars = new SRaceCarAIInfoClient[count];
            for (int i = 0; i < count; ++i)
            {
                cars[i] = new SRaceCarAIInfoClient();
                cars[i].FromBin(bin);
            }
        }
    }
}
