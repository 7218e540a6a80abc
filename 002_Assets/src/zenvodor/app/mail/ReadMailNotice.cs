/*
 * Reads one type byte, then three item-count bytes and three attribute-count bytes, 7 bytes in
 * all.
 */
using Net;

namespace zenvodor.app.mail
{
    /**
    @brief 邮件内容: 标题, 原因, 正文 三段各自的附件与关键词数量
    */
    public class ReadMailNotice
    {
        public byte message_type;
        /// <summary>
        /// Fixed at 3 entries and filled in place by FromBin, so a repeated read overwrites the
        /// entries instead of resizing the array.
        /// </summary>
        public byte[] item_count = new byte[3];
        public byte[] attr_count = new byte[3];

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out message_type);
            for (int i = 0; i < 3; ++i)
            {
                bin.Get_(out item_count[i]);
            }
            for (int i = 0; i < 3; ++i)
            {
                bin.Get_(out attr_count[i]);
            }
        }

        public int GetItemCount(int index)
        {
            // index must be 0, 1 or 2, and anything else throws IndexOutOfRangeException from the
            // array access.
            return item_count[index];
        }

        public int GetAttrCount(int index)
        {
            return attr_count[index];
        }
    }
}
