/*
 * Reads a character's scene from a ByteArray: the scene type index, then the scene object index,
 * both uint.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 角色所在场景
    */
    public class Location
    {
        public uint scene_type_idx;
        public uint scene_obj_idx;

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out scene_type_idx);
            bin.Get_(out scene_obj_idx);
        }
    }
}
