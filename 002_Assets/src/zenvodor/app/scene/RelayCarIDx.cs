/*
 * Packs the three relay cars' uint indexes into bytes in field order, first car first, for
 * sending.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 接力赛的三辆赛车
    */
    public class RelayCarIDx
    {
        public uint car_idx;
        public uint car_idx2;
        public uint car_idx3;

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(car_idx);
            _ba.Put(car_idx2);
            _ba.Put(car_idx3);
            return _ba.GetData();
        }
    }
}
