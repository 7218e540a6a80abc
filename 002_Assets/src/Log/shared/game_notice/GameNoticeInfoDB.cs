using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 游戏公告
    */
    public class GameNoticeInfoDB
    {
        public uint notice_idx;
        public byte status;
        public string title = string.Empty;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out notice_idx);
            bin.Get_(out status);
            title = bin.GetStringData(61);
        }
    }
}
