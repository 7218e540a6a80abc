/*
 * Serializes a login request: the base header, then a 33-byte client version field, a ushort
 * length, and that many bytes of account or platform data.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2fep
{
    /**
    @brief 登录: data 为 data_len 字节的帐号(或平台验证信息)
    */
    public class ReqLogin : PackBaseCTS
    {
        public byte[] client_version = new byte[33];
        public ushort data_len;
        public byte[] data = new byte[300];

        public ReqLogin()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            _ba.Put(client_version, 33);
            _ba.Put(data_len);
            // Only the first data_len bytes of the 300-byte buffer are written, so the packet's
            // size follows data_len, which should stay within 0 to 300.
            _ba.Put(data, data_len);
            return _ba.GetData();
        }
    }
}
