/*
 * Reads basic role data: uint id, a name of length 25, then uint flags.
 */
using Net;

namespace zenvodor.app.unit
{
    /**
    @brief 角色基础信息
    */
    public class CharacterBase
    {
        public uint char_id;
        public string name = string.Empty;
        public uint flags;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_id);
            name = bin.GetStringData(25);
            bin.Get_(out flags);
        }
    }
}
