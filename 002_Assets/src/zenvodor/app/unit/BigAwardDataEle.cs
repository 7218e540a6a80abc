/*
 * Reads a friend's big-award entry: uint id, name of length 25, is_global byte, then six uint
 * scores.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 好友大奖数据
    */
    public class BigAwardDataEle
    {
        public uint char_idx;
        public string name = string.Empty;
        public byte is_global;
        public uint[] score = new uint[6];     // 六个关卡各自的成绩

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            name = bin.GetStringData(25);
            bin.Get_(out is_global);
            // The loop runs to score.Length, so resizing the array changes how many scores are
            // read.
            for (int i = 0; i < score.Length; ++i)
                bin.Get_(out score[i]);
        }
    }
}
