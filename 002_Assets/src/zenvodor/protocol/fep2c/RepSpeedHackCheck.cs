/*
 * Speed check packet with no body: FromBin consumes only the 10-byte base header.
 */
using Net;
using zenvodor.protocol;
using zenvodor.protocol.login;

namespace zenvodor.protocol.fep2c
{
    /**
    @brief 超频检测
    */
    public class RepSpeedHackCheck : PackBaseSTC
    {

        public RepSpeedHackCheck()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_SPEED_HACK_CHECK);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
        }
    }
}
