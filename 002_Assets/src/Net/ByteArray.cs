/*
 * Fields are kept in little-endian order in one byte array. A written buffer grows through
 * Reserve, and a read walks the read position mRP forward over the array it was given. Each
 * numeric Put and Get_ goes through PutLittleEndian or GetLittleEndian, so byte order is handled
 * in one place. Fixed-length strings are zero-padded on write and cut at the first zero on read. A
 * reader must take fields in the writer's order and widths, since nothing in the data marks where
 * one field ends.
 */
using System;
using System.Text;

namespace Net
{
    /**
    @brief 协议数据的读写缓冲: 小端序, 字符串为 UTF-8 定长并以 0 补齐.
           new ByteArray() 用于写, new ByteArray(data) 从偏移 0 开始读.
    */
    public class ByteArray
    {
        /// <summary>
        /// Capacity can exceed mLength, so only the first mLength bytes are data and the rest is
        /// spare room left by Reserve.
        /// </summary>
        private byte[] mBuffer;
        private int mLength;

        /** 读位置 */
        public int mRP;

        public ByteArray()
        {
            // Starts with 64 bytes of capacity, and Reserve grows it as puts need more.
            mBuffer = new byte[64];
            mLength = 0;
            mRP = 0;
        }

        public ByteArray(byte[] data)
        {
            // The caller's array is wrapped without copying, so changes the caller makes to it
            // later show up in reads.
            mBuffer = data;
            mLength = data.Length;
            mRP = 0;
        }

        public int Length
        {
            get { return mLength; }
        }

        public byte[] GetData()
        {
            // Copies out only the written bytes, so spare capacity from Reserve never reaches the
            // caller.
            byte[] data = new byte[mLength];
            Buffer.BlockCopy(mBuffer, 0, data, 0, mLength);
            return data;
        }

        private void Reserve(int count)
        {
            if (mLength + count <= mBuffer.Length)
                return;
            // Grows to at least double, or to exactly what is needed if that is more: with 64
            // bytes of capacity, 60 used and a 10-byte put, size is max(128, 70) = 128.
            int size = Math.Max(mBuffer.Length * 2, mLength + count);
            byte[] buffer = new byte[size];
            Buffer.BlockCopy(mBuffer, 0, buffer, 0, mLength);
            mBuffer = buffer;
        }

        private void PutBytes(byte[] b, int offset, int count)
        {
            Reserve(count);
            Buffer.BlockCopy(b, offset, mBuffer, mLength, count);
            mLength += count;
        }

        private void PutLittleEndian(ulong v, int size)
        {
            Reserve(size);
            for (int i = 0; i < size; ++i)
            {
                // Byte i takes bits 8i to 8i+7, so the low byte comes first: 0x01020304 written as
                // 4 bytes gives 04 03 02 01.
                mBuffer[mLength++] = (byte)(v >> (8 * i));
            }
        }

        #region 写
        public void Put(byte v)
        {
            PutLittleEndian(v, 1);
        }

        public void Put(bool v)
        {
            PutLittleEndian(v ? 1UL : 0UL, 1);
        }

        public void Put(short v)
        {
            // Casting to ushort keeps the two's-complement bits, so -1 writes FF FF instead of
            // sign-extending into the ulong.
            PutLittleEndian((ushort)v, 2);
        }

        public void Put(ushort v)
        {
            PutLittleEndian(v, 2);
        }

        public void Put(int v)
        {
            PutLittleEndian((uint)v, 4);
        }

        public void Put(uint v)
        {
            PutLittleEndian(v, 4);
        }

        public void Put(ulong v)
        {
            PutLittleEndian(v, 8);
        }

        public void Put(float v)
        {
            // Writes the float's IEEE 754 bit pattern, which Get_(out float) turns back with
            // Int32BitsToSingle.
            PutLittleEndian((uint)BitConverter.SingleToInt32Bits(v), 4);
        }

        /** 原样追加 */
        public void Put(byte[] b)
        {
            PutBytes(b, 0, b.Length);
        }

        /** 写入正好 n 个字节, 不足补 0 */
        public void Put(byte[] b, int n)
        {
            // Longer input is cut at n bytes and shorter input is zero-filled: 3 bytes with n = 5
            // write the 3 bytes and then 2 zeros.
            int count = Math.Min(b.Length, n);
            PutBytes(b, 0, count);
            PutZero(n - count);
        }

        /** 以 UTF-8 写入正好 n 个字节, 不足补 0 */
        public void Put(string s, int n)
        {
            // A null string is treated as empty and writes n zeros.
            Put(Encoding.UTF8.GetBytes(s ?? string.Empty), n);
        }

        /** 追加 n 个 0 */
        public void appendMargin(byte n)
        {
            PutZero(n);
        }

        private void PutZero(int n)
        {
            // A zero or negative count writes nothing, which lets Put(byte[], int) pass n - count
            // without checking it first.
            if (n <= 0)
                return;
            Reserve(n);
            Array.Clear(mBuffer, mLength, n);
            mLength += n;
        }
        #endregion

        #region 读
        private ulong GetLittleEndian(int size)
        {
            // Refuses to read past mLength, so a short packet throws instead of returning spare
            // capacity or bytes of the next field.
            if (mRP + size > mLength)
                throw new IndexOutOfRangeException("ByteArray: read " + size + " bytes at " + mRP + " of " + mLength);
            ulong v = 0;
            for (int i = 0; i < size; ++i)
            {
                // Rebuilds the value low byte first, the inverse of PutLittleEndian.
                v |= (ulong)mBuffer[mRP++] << (8 * i);
            }
            return v;
        }

        public void Get_(out byte v)
        {
            v = (byte)GetLittleEndian(1);
        }

        public void Get_(out sbyte v)
        {
            v = (sbyte)GetLittleEndian(1);
        }

        public void Get_(out bool v)
        {
            v = GetLittleEndian(1) != 0;
        }

        public void Get_(out short v)
        {
            // The narrowing cast restores the sign: the bytes FF FF read back as -1 for a short.
            v = (short)GetLittleEndian(2);
        }

        public void Get_(out ushort v)
        {
            v = (ushort)GetLittleEndian(2);
        }

        public void Get_(out int v)
        {
            v = (int)GetLittleEndian(4);
        }

        public void Get_(out uint v)
        {
            v = (uint)GetLittleEndian(4);
        }

        public void Get_(out long v)
        {
            v = (long)GetLittleEndian(8);
        }

        public void Get_(out ulong v)
        {
            v = GetLittleEndian(8);
        }

        public void Get_(out float v)
        {
            v = BitConverter.Int32BitsToSingle((int)GetLittleEndian(4));
        }

        /** 读 n 个字节 */
        public byte[] GetByteArray_(int n)
        {
            if (n < 0 || mRP + n > mLength)
                throw new IndexOutOfRangeException("ByteArray: read " + n + " bytes at " + mRP + " of " + mLength);
            byte[] b = new byte[n];
            Buffer.BlockCopy(mBuffer, mRP, b, 0, n);
            mRP += n;
            return b;
        }

        /** 读 n 个 uint */
        public void GetIntergerArray_(ref uint[] arr, int n)
        {
            // Reuses the caller's array when it holds at least n items and leaves any entries past
            // n untouched; otherwise a new array of exactly n is made.
            if (arr == null || arr.Length < n)
                arr = new uint[n];
            for (int i = 0; i < n; ++i)
            {
                Get_(out arr[i]);
            }
        }

        /** 读 n 个字节的定长字符串 (UTF-8, 到第一个 0 为止) */
        public string GetStringData(int n)
        {
            byte[] b = GetByteArray_(n);
            // The string ends at the first zero byte, or fills all n bytes when none is zero; all
            // n bytes are consumed either way.
            int len = Array.IndexOf(b, (byte)0);
            if (len < 0)
                len = n;
            return Encoding.UTF8.GetString(b, 0, len);
        }

        /** 跳过 n 个字节 */
        public void Move(int n)
        {
            // Skips without a bounds check, and a later Get_ throws if mRP ends up past mLength.
            mRP += n;
        }
        #endregion
    }
}
