/*
 * Serializes a device login log: after the base header, it writes the machine number into a
 * 61-byte field and then the client version into a 33-byte field, in that order.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2fep
{
    /**
    @brief 设备登录信息日志
    */
    public class ReqLoginInfoLog : PackBaseCTS
    {
        public string machine_no = string.Empty;
        public string client_version = string.Empty;

        public ReqLoginInfoLog()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN_INFO_LOG);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            _ba.Put(machine_no, 61);
            _ba.Put(client_version, 33);
            return _ba.GetData();
        }
    }
}
