/*
 * Reads a ushort count, then that many uint achievement indexes into a new array sized to the
 * count. A count of 0 leaves an empty array.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 查看他人的成就
    */
    public class BinLookAchievementData
    {
        public ushort count;
        public uint[] achievement_idx;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out count);
            achievement_idx = new uint[count];
            for (int i = 0; i < count; ++i)
            {
                bin.Get_(out achievement_idx[i]);
            }
        }
    }
}
