/*
 * Reads one notice record in a fixed order: index, status byte, a 61-byte zero-padded UTF-8 title,
 * one award-type byte, then award index and count as 4-byte values, 75 bytes in all.
 */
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
        public EAwardType award_type;       /**< 奖励类型 */
        public uint award_idx;              /**< 奖励的物品或属性类型 */
        public uint award_count;            /**< 奖励数量, 0 为没有奖励 */

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out notice_idx);
            bin.Get_(out status);
            title = bin.GetStringData(61);
            byte ub;
            bin.Get_(out ub);
            // A byte beyond the declared members still casts, giving an EAwardType value with no
            // name.
            award_type = (EAwardType)ub;
            bin.Get_(out award_idx);
            bin.Get_(out award_count);
        }
    }
}
