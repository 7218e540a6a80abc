/*
 * Serializes a character creation request: the base header followed by the chosen name, written
 * into a 25-byte field.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2ls
{
    /**
    @brief 请求创建角色: 角色名 (25 字节)
    */
    public class ReqCreateCharacter : PackBaseCTS
    {
        public string name = string.Empty;

        public ReqCreateCharacter()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_CREATE_CHARACTER);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            _ba.Put(name, 25);
            return _ba.GetData();
        }
    }
}
