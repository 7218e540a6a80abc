/*
 * Reads the single uint start_time sent when the instance begins timing.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 副本开始计时
    */
    public class NotifyInstanceInfoTime
    {
        public uint start_time;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out start_time);
        }
    }
}
