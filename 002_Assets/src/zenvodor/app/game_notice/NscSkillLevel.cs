/*
 * Reads a 4-byte character index, a 25-byte zero-padded name, a 2-byte skill index and a 4-byte
 * level: 35 bytes in that order.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 驾驶技能升级
    */
    public class NscSkillLevel
    {
        public uint char_idx;
        public string char_name = string.Empty;
        public ushort skill_idx; // UnitModType
        public uint level;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            char_name = bin.GetStringData(25);
            bin.Get_(out skill_idx);
            bin.Get_(out level);
        }
    }
}
