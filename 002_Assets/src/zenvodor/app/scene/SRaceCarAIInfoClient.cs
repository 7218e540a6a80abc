/*
 * Reads a car's template index, then exactly six module values and then six part values, all uint.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief AI 赛车信息
    */
    public class SRaceCarAIInfoClient
    {
        public uint template_idx;
        public uint[] modules = new uint[6];
        public uint[] parts = new uint[6];

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out template_idx);
            // The loop count is fixed rather than read from the data, so changing the array size
            // alone breaks the layout.
            for (int i = 0; i < 6; ++i)
            {
                bin.Get_(out modules[i]);
            }
            for (int i = 0; i < 6; ++i)
            {
                bin.Get_(out parts[i]);
            }
        }
    }
}
