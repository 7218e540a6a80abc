/*
 * Writes car_idx as 4 little-endian bytes, and ToBin returns exactly those 4 bytes.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 车主赛/跨栏赛的出赛赛车
    */
    public class CarMaster
    {
        public uint car_idx;

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(car_idx);
            return _ba.GetData();
        }
    }
}
