/*
 * Reads two 4-byte little-endian unsigned values, minute_close before start_time_minute.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 停服维护
    */
    public class NscServicingBulletin
    {
        public uint minute_close;
        public uint start_time_minute;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out minute_close);
            bin.Get_(out start_time_minute);
        }
    }
}
