/*
 * Holds one car's PVP sync state and converts it to and from bytes. FromBin and ToBin keep the
 * same order: char_idx, position and speed as three floats x, y, z each, wheel_angle, param,
 * package_timer, then the operate bit set. Operate flags are built with ClearOperate and
 * AddOperate and tested with GetIsContainsOperate.
 */
using Net;
using UnityEngine;
using zenvodor.app.scene;

namespace zenvodor.app.unit
{
    /**
    @brief PVP 赛车同步数据
    */
    public class ClientPVPInfo
    {
        public uint char_idx;
        public Vector3 position;
        public Vector3 speed;
        public float wheel_angle;
        public float param; // 血量
        public float package_timer;
        public uint operate; // CarOPType 按位组合

        public void ClearOperate()
        {
            operate = 0;
        }

        public void AddOperate(CarOPType op)
        {
            // Bitwise OR keeps earlier flags, so adds accumulate until ClearOperate; adding the
            // same flag twice changes nothing.
            operate |= (uint)op;
        }

        public bool GetIsContainsOperate(CarOPType op)
        {
            // True if any bit of op is set: with operate 0b0101, op 0b0100 gives true, and a
            // combined op 0b0110 also gives true.
            return (operate & (uint)op) != 0;
        }

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            position = GetVector3(bin);
            speed = GetVector3(bin);
            bin.Get_(out wheel_angle);
            bin.Get_(out param);
            bin.Get_(out package_timer);
            bin.Get_(out operate);
        }

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put(char_idx);
            PutVector3(_ba, position);
            PutVector3(_ba, speed);
            _ba.Put(wheel_angle);
            _ba.Put(param);
            _ba.Put(package_timer);
            _ba.Put(operate);
            return _ba.GetData();
        }

        private static Vector3 GetVector3(ByteArray bin)
        {
            float x, y, z;
            bin.Get_(out x);
            bin.Get_(out y);
            bin.Get_(out z);
            return new Vector3(x, y, z);
        }

        private static void PutVector3(ByteArray ba, Vector3 v)
        {
            ba.Put(v.x);
            ba.Put(v.y);
            ba.Put(v.z);
        }
    }
}
