/*
 * Serializes a race result for sending: fixed stats in a set order, then item_count entries of
 * item_list, each written by its own ToBin, then a 5-byte mode block. The nested classes carry the
 * career and classic extras. Whichever one is set fills that block, and career wins when both are
 * set. The block is five zeros when neither is set.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 副本结算数据
    */
    public class InstanceResult
    {
        /**
        @brief 生涯模式
        */
        public class UnionCarrer
        {
            public ushort left_hp;
            public ushort total_N2_times;
        }

        /**
        @brief 经典模式
        */
        public class UnionClassiacal
        {
            public uint pickup_copper;
            public byte destory_sp;
        }

        public uint instance_type_idx;
        public byte ranking;
        public uint cost_time;
        public uint total_distance;
        public ushort max_speed;
        public ushort drift_count;
        public uint drift_distance;
        public ushort crash_count;
        public ushort overtake_count;
        public byte destory_car;
        public ushort level_one_N2_times;
        public ushort level_two_N2_times;
        public byte trigger_third_N2;
        public uint perfect_dirft;
        public uint perfect_drift_distance;
        public uint perfect_drive;
        public uint perfect_drive_distance;
        public byte master_drift_times;
        public uint master_drift_distance;
        public byte buy_finish_count;
        public byte item_count;
        public PickUpAwardParam[] item_list;
        public UnionCarrer unionCarrer;
        public UnionClassiacal unionClassiacal;

        public byte[] ToBin()
        {
            // The fields before the items take 54 bytes, so a result with no items and no mode
            // data comes to 54 + 5 = 59 bytes.
            ByteArray _ba = new ByteArray();
            _ba.Put(instance_type_idx);
            _ba.Put(ranking);
            _ba.Put(cost_time);
            _ba.Put(total_distance);
            _ba.Put(max_speed);
            _ba.Put(drift_count);
            _ba.Put(drift_distance);
            _ba.Put(crash_count);
            _ba.Put(overtake_count);
            _ba.Put(destory_car);
            _ba.Put(level_one_N2_times);
            _ba.Put(level_two_N2_times);
            _ba.Put(trigger_third_N2);
            _ba.Put(perfect_dirft);
            _ba.Put(perfect_drift_distance);
            _ba.Put(perfect_drive);
            _ba.Put(perfect_drive_distance);
            _ba.Put(master_drift_times);
            _ba.Put(master_drift_distance);
            _ba.Put(buy_finish_count);
            _ba.Put(item_count);
            // item_count, not item_list.Length, decides how many entries are written, so item_list
            // must hold at least that many non-null entries.
            for (int i = 0; i < item_count; ++i)
            {
                _ba.Put(item_list[i].ToBin());
            }
            // 模式相关数据: 生涯 left_hp + total_N2_times, 经典 pickup_copper + destory_sp, 共 5 字节
            if (unionCarrer != null)
            {
                _ba.Put(unionCarrer.left_hp);
                _ba.Put(unionCarrer.total_N2_times);
                // One zero byte brings the 2 + 2 career bytes up to the 5 bytes the classic branch
                // writes.
                _ba.appendMargin(1);
            }
            else if (unionClassiacal != null)
            {
                // The classic fields are 4 + 1 bytes and fill the block with no padding; this
                // branch runs only when unionCarrer is null.
                _ba.Put(unionClassiacal.pickup_copper);
                _ba.Put(unionClassiacal.destory_sp);
            }
            else
            {
                _ba.appendMargin(5);
            }
            return _ba.GetData();
        }
    }
}
