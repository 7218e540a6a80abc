using Net;

namespace zenvodor.protocol
{
    /**
    @brief 协议包基类

    包头 10 字节 (小端序):
      ushort header     协议号
      ushort length     整个包的字节数 (包头 + 包体); ToBin 写 0, 发送时由网络层填写, 接收时按它拆包
      byte[6]           保留, 为 0
    */
    public class PacketBase
    {
        /// <summary>
        /// The header is a 2-byte id, a 2-byte length and 6 reserved bytes.
        /// </summary>
        public const int HEAD_SIZE = 10;
        public const int RESERVED_SIZE = 6;

        public ushort header = 0;

        public void SetHeader(uint vHeader)
        {
            // Ids above 65535 keep only their low 16 bits.
            header = (ushort)vHeader;
        }

        public virtual byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(header);
            _ba.Put((ushort)0);
            _ba.appendMargin(RESERVED_SIZE);
            return _ba.GetData();
        }

        public virtual void FromBin(ByteArray bin)
        {
            ushort length;
            bin.Get_(out header);
            // The length is read only to move the cursor past it, and its value is dropped.
            bin.Get_(out length);
            bin.Move(RESERVED_SIZE);
        }
    }
}
