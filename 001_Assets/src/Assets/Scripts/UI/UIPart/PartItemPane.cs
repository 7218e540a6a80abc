/*
 * One material cell: setInfo binds an item and the part being upgraded, and a click hands this
 * pane to ClickFun.
 */
using UnityEngine;

/// <summary>
/// PartItemPane, 部件升级界面里的一格材料: 道具格子和选中标记, 点击后交给 ClickFun 处理.
/// </summary>
public class PartItemPane : MonoBehaviour
{
    public PropGridPane propGrid;
    public GameObject m_selectFlag;

    public RegistFunction ClickFun;
    public DataItemInfo info;
    public bool isSelected = false;

    private GameCarSubUnit m_unit;//要被升级的部件

    public void setInfo(DataItemInfo vInfo, GameCarSubUnit vUnit)
    {
        info = vInfo;
        m_unit = vUnit;
        // A null item hides the cell and skips the grid and selection update.
        gameObject.SetActive(info != null);
        if (info == null)
        {
            return;
        }
        propGrid.setInfo(info.itemConfig);
        setSelected(info.isSelected);
    }

    public void setSelected(bool b)
    {
        isSelected = b;
        m_selectFlag.SetActive(isSelected);
    }

    /// <summary>
    /// 要被升级的部件已经满级, 不能再吃材料.
    /// </summary>
    public bool isFullMater()
    {
        // A NextID of 0 means full level; a missing unit or unit info gives false.
        return m_unit != null && m_unit.m_UnitInfo != null && m_unit.m_UnitInfo.NextID == 0;
    }

    void OnClick()
    {
        if (ClickFun != null)
        {
            ClickFun(this);
        }
    }
}
