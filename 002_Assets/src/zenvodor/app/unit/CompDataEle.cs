/*
 * Reads a friend's competition entry in this order: uint id, name of length 25, is_global byte,
 * then one uint score.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 好友竞赛数据
    */
    public class CompDataEle
    {
        public uint char_idx;
        public string name = string.Empty;
        public byte is_global;
        public uint score;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            name = bin.GetStringData(25);
            bin.Get_(out is_global);
            bin.Get_(out score);
        }
    }
}
