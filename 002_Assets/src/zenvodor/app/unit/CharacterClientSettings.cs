/*
 * Carries the client settings stored on the server with the role, in both directions. FromBin
 * reads and ToBin writes the same layout: guide_race_flag byte, guide_function_flag uint and
 * payBillMsg of length 193. The outer class only forwards to the ClientSettings instance it owns.
 */
using Net;

namespace zenvodor.app.unit
{
    /**
    @brief 客户端设置 (随角色保存在服务器)
    */
    public class CharacterClientSettings
    {
        public class ClientSettings
        {
            public byte guide_race_flag; // 新手赛道: 0-没完成, 1-完成
            public uint guide_function_flag; // 功能引导标记 (UIGuideManager.GUIDE_*)
            public string payBillMsg = string.Empty; // 用户充值配置数据

            public void FromBin(ByteArray bin)
            {
                bin.Get_(out guide_race_flag);
                bin.Get_(out guide_function_flag);
                // Length 193 must match the 193 in ToBin, or the two directions disagree on the
                // field's size.
                payBillMsg = bin.GetStringData(193);
            }

            public byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(guide_race_flag);
                _ba.Put(guide_function_flag);
                _ba.Put(payBillMsg, 193);
                return _ba.GetData();
            }
        }

        public ClientSettings client_settings = new ClientSettings();

        public void FromBin(ByteArray bin)
        {
            client_settings.FromBin(bin);
        }

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(client_settings.ToBin());
            return _ba.GetData();
        }
    }
}
