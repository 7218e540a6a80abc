/*
 * Friend's-garage form of UICarPort with its own static instance. OnInitCarDataList clears the
 * cars, adds one car per friend car using only its type id, moves to vPos and then marks the port
 * as initialised.
 */
using System.Collections.Generic;

/// <summary>
/// UIFriendCarPort, 查看好友时的车库: 排开好友的车.
/// </summary>
public class UIFriendCarPort : UICarPort
{
    private static UIFriendCarPort m_FriendInstance;

    public new static UIFriendCarPort Singleton()
    {
        return m_FriendInstance;
    }

    protected override void Awake()
    {
        m_FriendInstance = this;
    }

    public void OnInitCarDataList(List<PlayerCarInfo> vCarList, int vPos)
    {
        ClearCars();
        foreach (PlayerCarInfo tCar in vCarList)
        {
            AddCar(new DataCarInfo(tCar.carConfig.TypeId, null));
        }
        SetMovePos(vPos);
        mIsInit = true;
    }
}
