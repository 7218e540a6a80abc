/*
 * Reads the character index, a 25-byte zero-padded UTF-8 name and a one-byte VIP level, 30 bytes
 * in all.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: VIP 升级
    */
    public class NscVipLevel
    {
        public uint char_idx;
        public string char_name = string.Empty;
        public byte vip_level;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            char_name = bin.GetStringData(25);
            bin.Get_(out vip_level);
        }
    }
}
