/*
 * Reads 32 flag bytes in order; at one decal per bit, that covers 256 decals.
 */
using Net;

namespace zenvodor.app.unit
{
    /**
    @brief 贴花拥有标记, 每位一个贴花
    */
    public class CharacterDecalsFlagData
    {
        public byte[] flagList = new byte[32];

        public void FromBin(ByteArray bin)
        {
            for (int i = 0; i < 32; ++i)
            {
                bin.Get_(out flagList[i]);
            }
        }
    }
}
