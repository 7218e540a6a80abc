/*
 * Byte codes 0-2 for the kind of reward picked up on a track.
 */
namespace zenvodor.app.scene
{
    /**
    @brief 赛道拾取奖励的类型（PickUpAwardParam.award_type）
    */
    public enum PickUpType : byte
    {
        PickUp_Gold = 0,
        PickUp_Universal = 1,
        PickUp_Special = 2,
    }
}
