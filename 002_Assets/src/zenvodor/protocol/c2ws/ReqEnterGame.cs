/*
 * Serializes the request to enter the game with one character: the base header, then char_idx as a
 * uint.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2ws
{
    /**
    @brief 请求进入游戏
    */
    public class ReqEnterGame : PackBaseCTS
    {
        public uint char_idx;

        public ReqEnterGame()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_ENTERGAME);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            _ba.Put(char_idx);
            return _ba.GetData();
        }
    }
}
