/*
 * Reads the character index, a 25-byte zero-padded name and a one-byte sub type, 30 bytes, in the
 * order written here.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 赛车主部件升级
    */
    public class NscMainThingLevel
    {
        public uint char_idx;
        public string char_name = string.Empty;
        public byte sub_type;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            char_name = bin.GetStringData(25);
            bin.Get_(out sub_type);
        }
    }
}
