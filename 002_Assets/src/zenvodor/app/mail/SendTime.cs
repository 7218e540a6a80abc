/*
 * Reads a 2-byte year, then month, day, hour and minute as one byte each: 6 bytes in this order.
 */
using Net;

namespace zenvodor.app.mail
{
    /**
    @brief 邮件发送时间
    */
    public class SendTime
    {
        public ushort year;
        public byte month;
        public byte day;
        public byte hour;
        public byte minute;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out year);
            bin.Get_(out month);
            bin.Get_(out day);
            bin.Get_(out hour);
            bin.Get_(out minute);
        }
    }
}
