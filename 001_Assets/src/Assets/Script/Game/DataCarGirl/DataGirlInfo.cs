/*
 * Pairs one girl's server record with the model config looked up by that record's ID. UpdateData
 * replaces the id, the record and the config together, so the config is refreshed whenever the
 * record is.
 */
using static zenvodor.protocol.ss2c;

/// <summary>
/// 一个女郎的数据：服务器数据m_Elem和它当前等级的配置m_Config
/// </summary>
public class DataGirlInfo
{
    public uint mainID;
    public SCarGirlInfoClient m_Elem;
    public ModelConfigInfo m_Config;

    public DataGirlInfo(uint vMainID, SCarGirlInfoClient vElem)
    {
        UpdateData(vMainID, vElem);
    }

    public void UpdateData(uint vMainID, SCarGirlInfoClient vElem)
    {
        mainID = vMainID;
        m_Elem = vElem;
        m_Config = DataConfigModel.Singleton().GetModelConfigInfo(vElem.ID);
    }

    /// <summary> 女郎数据ID（当前等级的配置ID） </summary>
    public uint id
    {
        get { return m_Elem.ID; }
    }

    /// <summary> 已解锁（激活） </summary>
    public bool isActive
    {
        // Only lockState 1 counts as active; every other value reads as locked.
        get { return m_Elem.lockState == 1; }
    }
}
