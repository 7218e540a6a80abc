/*
 * Builds the client's request for the encryption info, which is only the 10-byte base header with
 * this request's message id and no body.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2fep
{
    /**
    @brief 请求加密方式
    */
    public class ReqEncryptInfo : PackBaseCTS
    {

        public ReqEncryptInfo()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_ENCRYPT_INFO);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            return _ba.GetData();
        }
    }
}
