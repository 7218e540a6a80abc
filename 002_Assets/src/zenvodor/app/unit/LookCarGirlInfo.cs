/*
 * Reads a girl's uint index and byte level, then a byte that is cast to State for isLock.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 查看他人的车女郎
    */
    public class LookCarGirlInfo
    {
        public uint girl_idx;
        public byte level;
        public State isLock;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out girl_idx);
            bin.Get_(out level);
            byte _isLock;
            bin.Get_(out _isLock);
            isLock = (State)_isLock;
        }
    }
}
