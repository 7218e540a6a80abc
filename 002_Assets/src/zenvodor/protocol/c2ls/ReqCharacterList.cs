/*
 * Builds the request for the character list, which is the 10-byte base header with this request's
 * message id and no body.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2ls
{
    /**
    @brief 请求角色列表
    */
    public class ReqCharacterList : PackBaseCTS
    {

        public ReqCharacterList()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_CHARACTER_LIST);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            return _ba.GetData();
        }
    }
}
