/*
 * Parses the login reply: after the base header it reads one result byte, which is cast to
 * LoginResult, and then the client's IP address as a uint.
 */
using Net;
using zenvodor.protocol;
using zenvodor.protocol.login;

namespace zenvodor.protocol.fep2c
{
    /**
    @brief 登录返回
    */
    public class RepLogin : PackBaseSTC
    {
        public LoginResult login_result;
        public uint ip; // 客户端的 IP (网络字节序)

        public RepLogin()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_LOGIN);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
            byte _login_result;
            bin.Get_(out _login_result);
            login_result = (LoginResult)_login_result;
            bin.Get_(out ip);
        }

        public string ipToString
        {
            // IPAddress(long) takes the value's low byte as the first octet, so wire bytes
            // 127,0,0,1 read little-endian as 0x0100007F print as 127.0.0.1.
            get { return new System.Net.IPAddress(ip).ToString(); }
        }
    }
}
