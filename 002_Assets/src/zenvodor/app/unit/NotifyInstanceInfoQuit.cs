/*
 * Reads the uint id of the player who left the instance.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 副本中玩家退出
    */
    public class NotifyInstanceInfoQuit
    {
        public uint charid;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out charid);
        }
    }
}
