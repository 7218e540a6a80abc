/*
 * Reads one activity entry: a one-byte type cast to ActiveType, then a 4-byte little-endian value.
 */
using Net;

namespace zenvodor.app.activity
{
    /**
    @brief 活跃度数据
    */
    public class BinActiveData2C
    {
        public ActiveType type;
        public uint value;

        public void FromBin(ByteArray bin)
        {
            byte _type;
            bin.Get_(out _type);
            type = (ActiveType)_type;
            bin.Get_(out value);
        }
    }
}
