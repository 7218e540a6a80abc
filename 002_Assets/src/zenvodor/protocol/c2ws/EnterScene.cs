/*
 * Builds the request to enter the scene, which is only the 10-byte base header carrying this
 * request's message id.
 */
using Net;
using zenvodor.protocol;

namespace zenvodor.protocol.c2ws
{
    /**
    @brief 请求进入场景
    */
    public class EnterScene : PackBaseCTS
    {

        public EnterScene()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REQ_ENTER_SCENE);
        }

        public override byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(base.ToBin());
            return _ba.GetData();
        }
    }
}
