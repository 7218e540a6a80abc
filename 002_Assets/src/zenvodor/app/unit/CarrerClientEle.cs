/*
 * Reads one career level's clear record: the nested PassInfo fields in sequence, then a uint times
 * count. PassInfo's layout is uint instance_id, byte star, uint cost_time, ushort destory_car,
 * uint drift_distance.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 生涯关卡通关数据
    */
    public class CarrerClientEle
    {
        public class PassInfo
        {
            public uint instance_id;
            public byte star;
            public uint cost_time;
            public ushort destory_car;
            public uint drift_distance;

            public void FromBin(ByteArray bin)
            {
                bin.Get_(out instance_id);
                bin.Get_(out star);
                bin.Get_(out cost_time);
                bin.Get_(out destory_car);
                bin.Get_(out drift_distance);
            }
        }

        public PassInfo pass_info = new PassInfo();
        public uint times;

        public void FromBin(ByteArray bin)
        {
            // pass_info must be read before times to match the byte order received.
            pass_info.FromBin(bin);
            bin.Get_(out times);
        }
    }
}
