/*
 * Parses the server's encryption reply: the base class consumes the 10-byte header, and then one
 * uint key is read.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.fep2c
{
    /**
    @brief 返回加密方式
    */
    public class RepEncryptInfo : PackBaseSTC
    {
        public uint key;

        public RepEncryptInfo()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_ENCRYPT_INFO);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
            bin.Get_(out key);
        }
    }
}
