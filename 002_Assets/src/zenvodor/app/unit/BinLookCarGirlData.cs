/*
 * Reads a byte count, so at most 255 entries, then builds that many LookCarGirlInfo objects. Each
 * reads its own fields from the same ByteArray in turn. A count of 0 gives an empty array.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 查看他人的车女郎列表
    */
    public class BinLookCarGirlData
    {
        public byte count;
        public LookCarGirlInfo[] look_girl_info;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out count);
            look_girl_info = new LookCarGirlInfo[count];
            for (int i = 0; i < count; ++i)
            {
                look_girl_info[i] = new LookCarGirlInfo();
                look_girl_info[i].FromBin(bin);
            }
        }
    }
}
