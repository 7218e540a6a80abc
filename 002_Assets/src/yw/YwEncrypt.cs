/*
 * Keeps a 4-byte key and masks packet bodies in place.
 */
using zenvodor.protocol;

namespace yw
{
    /**
    @brief 协议包加密: 包头 (PacketBase.HEAD_SIZE 字节) 保持明文, 包体逐字节与密钥异或.
           密钥由 RepEncryptInfo 下发, SetKey 之前的包 (加密协商本身) 不加密.
           加密和解密是同一运算.
    */
    public class YwEncrypt
    {
        private byte[] mKey = null;

        public void SetKey(uint key)
        {
            // The key bytes are put in little-endian order on any platform, so both ends agree on
            // which key byte masks body byte 0.
            mKey = System.BitConverter.GetBytes(key);
            if (!System.BitConverter.IsLittleEndian)
                System.Array.Reverse(mKey);
        }

        /** 重新连接时清除, 之后的加密协商为明文 */
        public void ClearKey()
        {
            mKey = null;
        }

        /** 原地加密/解密一个完整的包 */
        public void Encode(byte[] packet)
        {
            if (mKey == null)
                return;
            for (int i = PacketBase.HEAD_SIZE; i < packet.Length; ++i)
            {
                int n = i - PacketBase.HEAD_SIZE;
                // Each body byte is masked by a key byte and by its own offset: body byte 5 uses
                // key byte 1 XOR 5, and the offset wraps at 256 through the byte cast.
                packet[i] ^= (byte)(mKey[n % mKey.Length] ^ (byte)n);
            }
        }

        public void Decode(byte[] packet)
        {
            Encode(packet);
        }
    }
}
