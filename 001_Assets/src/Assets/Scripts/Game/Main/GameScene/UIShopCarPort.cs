/*
 * Fills the inherited car row with the buyable cars. InitCarPortWithPos hides the base method, so
 * only a UIShopCarPort reference reaches it.
 */
using UnityEngine;

/// <summary>
/// UIShopCarPort, 车店场景里的车库: 可以买的车都排开.
/// </summary>
public class UIShopCarPort : UICarPort
{
    private static UIShopCarPort m_ShopInstance;

    public new static UIShopCarPort Singleton()
    {
        return m_ShopInstance;
    }

    /// <summary>
    /// Does not call base, so UICarPort.Singleton() never returns this object.
    /// </summary>
    protected override void Awake()
    {
        m_ShopInstance = this;
    }

    /// <summary>
    /// 排开车店的车, 停在第 vPos 辆.
    /// </summary>
    public new void InitCarPortWithPos(int vPos)
    {
        ClearCars();
        foreach (uint tCarID in DataConfigCar.Singleton().GetCouldBuyCaList())
        {
            AddCar(new DataCarInfo(tCarID, null));
        }
        SetMovePos(Mathf.Max(vPos, 0));
        mIsInit = true;
    }
}
