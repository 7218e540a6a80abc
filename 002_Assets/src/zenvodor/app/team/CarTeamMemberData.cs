/*
 * Reads a team member from a ByteArray in this order: uint id, name of length 25, avatar byte, pos
 * byte, uint integer.
 */
using Net;

namespace zenvodor.app.team
{
    /**
    @brief 车队成员
    */
    public class CarTeamMemberData
    {
        public uint char_idx;
        public string name = string.Empty;
        public byte avatar_idx;
        public byte pos;
        public uint integer;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out char_idx);
            name = bin.GetStringData(25);
            bin.Get_(out avatar_idx);
            bin.Get_(out pos);
            bin.Get_(out integer);
        }
    }
}
