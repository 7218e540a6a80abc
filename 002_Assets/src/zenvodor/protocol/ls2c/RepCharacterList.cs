/*
 * Parses the character list reply: a count byte, that many CharacterBase records each read by its
 * own FromBin, and finally the index of the character selected last.
 */
using Net;
using zenvodor.protocol;
using zenvodor.app.unit;

namespace zenvodor.protocol.ls2c
{
    /**
    @brief 返回角色列表
    */
    public class RepCharacterList : PackBaseSTC
    {
        public byte char_count;
        public CharacterBase[] char_data;
        public byte last_sel_idx;

        public RepCharacterList()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
            bin.Get_(out char_count);
            // A count of 0 gives an empty array; the records are read back to back from the same
            // reader, so last_sel_idx is read only after all of them.
            char_data = new CharacterBase[char_count];
            for (int i = 0; i < char_count; ++i)
            {
                char_data[i] = new CharacterBase();
                char_data[i].FromBin(bin);
            }
            bin.Get_(out last_sel_idx);
        }
    }
}
