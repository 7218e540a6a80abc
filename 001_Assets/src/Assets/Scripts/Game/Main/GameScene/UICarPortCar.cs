/*
 * Fills one car slot from player car data. It loads the car's config and builds its parameters,
 * instantiates the first low prefab and reparents it under this object, then initialises its paint
 * effect if the model carries one.
 */
using UnityEngine;

/// <summary>
/// UICarPortCar, 车库里的一辆车: 配置, 属性, 模型和它的涂装.
/// </summary>
public class UICarPortCar : MonoBehaviour
{
    public CarConfigInfo m_CarConfig;
    public GameCarParameter m_CarParmmeter;
    public GameObject m_CarMesh;
    public EffectCarPlant mCarPlant;

    public void InitWithData(DataCarInfo vData)
    {
        m_CarConfig = DataConfigCar.Singleton().getCarConfigInfo(vData.m_CarID);
        m_CarParmmeter = new GameCarParameter();
        m_CarParmmeter.InitWithConfig(vData.m_CarID, vData);

        m_CarMesh = Instantiate(ResourcesManager.Singleton().LoadGameCarObj(m_CarConfig.PrefabLow[0], true)) as GameObject;
        OtherTool.FixTransformParent(transform, m_CarMesh.transform);
        mCarPlant = m_CarMesh.GetComponentInChildren<EffectCarPlant>();
        // Models without an EffectCarPlant skip the paint setup.
        if (mCarPlant != null)
        {
            mCarPlant.InitWithConfig(vData.m_CarID, vData, true);
        }
    }
}
