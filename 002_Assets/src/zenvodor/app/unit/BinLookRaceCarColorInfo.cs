/*
 * Reads a byte count (0-255), then that many SRaceCarColorInfo records back to back. Each record
 * is filled by its own FromBin from the same ByteArray.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 查看他人的赛车涂装
    */
    public class BinLookRaceCarColorInfo
    {
        public byte count;
        public SRaceCarColorInfo[] colors;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out count);
            colors = new SRaceCarColorInfo[count];
            for (int i = 0; i < count; ++i)
            {
                colors[i] = new SRaceCarColorInfo();
                colors[i].FromBin(bin);
            }
        }
    }
}
