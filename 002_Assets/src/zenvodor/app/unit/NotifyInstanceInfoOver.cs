/*
 * Reads an instance's end result: six uint rank entries, then copper and honor as uints, in that
 * order.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 副本结算
    */
    public class NotifyInstanceInfoOver
    {
        public uint[] rank_list = new uint[6];
        public uint copper;
        public uint honor;

        public void FromBin(ByteArray bin)
        {
            for (int i = 0; i < 6; ++i)
            {
                bin.Get_(out rank_list[i]);
            }
            bin.Get_(out copper);
            bin.Get_(out honor);
        }
    }
}
