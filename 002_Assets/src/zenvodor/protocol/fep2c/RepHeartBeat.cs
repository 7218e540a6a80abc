/*
 * Heartbeat reply with no body: FromBin only consumes the 10-byte base header and leaves the
 * reader just past it.
 */
using Net;
using zenvodor.protocol;
using zenvodor.protocol.login;

namespace zenvodor.protocol.fep2c
{
    /**
    @brief 返回心跳
    */
    public class RepHeartBeat : PackBaseSTC
    {

        public RepHeartBeat()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_HEART_BEAT);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
        }
    }
}
