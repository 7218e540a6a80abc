/*
 * Reads a one-byte count and then that many 4-byte notice indexes, so one record carries at most
 * 255 of them.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 角色的公告领取状态
    */
    public class CharacterNotices
    {
        public byte count;
        public uint[] notice_idx;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out count);
            notice_idx = new uint[count];
            for (int i = 0; i < count; ++i)
            {
                bin.Get_(out notice_idx[i]);
            }
        }
    }
}
