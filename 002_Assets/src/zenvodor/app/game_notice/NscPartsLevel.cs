/*
 * Reads a 4-byte character index, a 25-byte zero-padded UTF-8 name, then sub type and star as one
 * byte each: 31 bytes.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 零件升星
    */
    public class NscPartsLevel
    {
        public uint char_idx;
        public string char_name = string.Empty;
        public byte sub_type;
        public byte star;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            char_name = bin.GetStringData(25);
            bin.Get_(out sub_type);
            bin.Get_(out star);
        }
    }
}
