/*
 * Friend operations: AddFriend is 0 and RemoveFriend is 1.
 */
namespace zenvodor.app.unit
{
    public enum FriendOperatorType
    {
        AddFriend,
        RemoveFriend,
    }
}
