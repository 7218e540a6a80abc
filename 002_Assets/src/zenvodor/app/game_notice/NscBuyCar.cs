/*
 * Reads the character index, a 25-byte zero-padded UTF-8 name, then a 4-byte car item index: 33
 * bytes in this order.
 */
using Net;
using zenvodor.app.scene;

namespace zenvodor.app.game_notice
{
    /**
    @brief 系统公告: 购买赛车
    */
    public class NscBuyCar
    {
        public uint char_idx;
        public string char_name = string.Empty;
        public uint car_item_idx;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            char_name = bin.GetStringData(25);
            bin.Get_(out car_item_idx);
        }
    }
}
