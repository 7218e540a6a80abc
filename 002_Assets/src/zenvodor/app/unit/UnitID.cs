/*
 * Reads and writes a unit id as one type byte followed by one 8-byte index. The type decides
 * whether the index goes to the car or the player member of the inner union.
 */
using Net;

namespace zenvodor.app.unit
{
    /**
    @brief 单位标识: 类型 + 玩家或赛车 (联合体, 8 字节)
    */
    public class UnitID
    {
        public UnitType type;

        public class InnerUnion
        {
            public class Player
            {
                public uint char_idx;
            }

            public class Car
            {
                public ulong car_idx;
            }

            public Player player = new Player();
            public Car car = new Car();
        }

        public InnerUnion innerUnion = new InnerUnion();

        private bool IsCar
        {
            get { return type == UnitType.UNIT_CAR; }
        }

        public void FromBin(ByteArray bin)
        {
            byte _type;
            bin.Get_(out _type);
            type = (UnitType)_type;
            ulong _idx;
            // A ulong is always read; for a player it is cast to uint, dropping the upper 32 bits.
            bin.Get_(out _idx);
            if (IsCar)
                innerUnion.car.car_idx = _idx;
            else
                innerUnion.player.char_idx = (uint)_idx;
        }

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            _ba.Put((byte)type);
            // Both branches yield ulong because uint converts implicitly, so a player's char_idx
            // of 7 goes out as the 8-byte value 7, matching FromBin.
            _ba.Put(IsCar ? innerUnion.car.car_idx : innerUnion.player.char_idx);
            return _ba.GetData();
        }
    }
}
