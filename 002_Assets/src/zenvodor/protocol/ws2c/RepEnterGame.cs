/*
 * Parses the reply to the enter-game request: after the base header, one byte is cast to Result,
 * where 0 means success and 1 means failure.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.ws2c
{
    /**
    @brief 返回进入游戏
    */
    public class RepEnterGame : PackBaseSTC
    {
        public enum Result : byte
        {
            RESULT_SUCCESS = 0,
            RESULT_FAIL = 1,
        }

        public Result result;

        public RepEnterGame()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_ENTERGAME);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
            byte _result;
            bin.Get_(out _result);
            // The cast does no check, so a byte other than 0 or 1 becomes an unnamed Result value.
            result = (Result)_result;
        }
    }
}
