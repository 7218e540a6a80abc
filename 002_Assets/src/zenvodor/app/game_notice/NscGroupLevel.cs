/*
 * Reads a 19-byte zero-padded UTF-8 group name, then a one-byte level, 20 bytes in all.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 车队升级
    */
    public class NscGroupLevel
    {
        public string group_name = string.Empty;
        public byte group_level;

        public void FromBin(ByteArray bin)
        {
            group_name = bin.GetStringData(19);
            bin.Get_(out group_level);
        }
    }
}
