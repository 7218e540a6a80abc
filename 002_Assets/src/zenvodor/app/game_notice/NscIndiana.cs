/*
 * Reads a 4-byte character index and then a 25-byte UTF-8 name cut at its first zero.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 夺宝
    */
    public class NscIndiana
    {
        public uint char_idx;
        public string char_name = string.Empty;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            char_name = bin.GetStringData(25);
        }
    }
}
