/*
 * Reads a single byte, the car level, and nothing else.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 在线赛开放
    */
    public class NscPvpJoin
    {
        public byte car_level;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out car_level);
        }
    }
}
