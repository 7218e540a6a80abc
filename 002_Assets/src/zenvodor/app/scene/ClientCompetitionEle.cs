/*
 * Reads the id, a one-byte competition type, scene id, a signed times count and two parameters;
 * every field but the type byte is 4 bytes, 21 bytes in all.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 客户端赛事数据
    */
    public class ClientCompetitionEle
    {
        public uint id;
        public CompetitionType competition_type;
        public uint scene_id;
        public int times;
        public uint param_1;
        public uint param_2;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out id);
            byte _competition_type;
            bin.Get_(out _competition_type);
            competition_type = (CompetitionType)_competition_type;
            bin.Get_(out scene_id);
            bin.Get_(out times);
            bin.Get_(out param_1);
            bin.Get_(out param_2);
        }
    }
}
