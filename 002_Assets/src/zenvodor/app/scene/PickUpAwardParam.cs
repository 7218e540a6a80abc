/*
 * Packs a picked-up track reward into bytes: the type byte, then value, then expend.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 赛道拾取的奖励
    */
    public class PickUpAwardParam
    {
        public byte award_type; // PickUpType
        public uint award_value;
        public uint award_expend;

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            // The order of these Puts is the byte layout sent, so swapping them changes the
            // message.
            _ba.Put(award_type);
            _ba.Put(award_value);
            _ba.Put(award_expend);
            return _ba.GetData();
        }
    }
}
