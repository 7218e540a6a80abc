/*
 * Kickout notice with no body: FromBin consumes only the 10-byte base header.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.ws2c
{
    /**
    @brief 帐号被踢下线
    */
    public class KickoutAccount : PackBaseSTC
    {

        public KickoutAccount()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_KICKOUT);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
        }
    }
}
