using System;
using UnityEngine;

/// <summary>
/// UIResultRankPanel, 结果排名的列表面板: 格子里一行一个名次, 可见 m_VisibleCount 行;
/// 名次没有上升时显示 m_NotRankUpStringCallBack 给出的文字.
/// </summary>
public class UIResultRankPanel : UIResultScrollViewMgrBase
{
    public int m_VisibleCount = 5;
    public UILabel m_NotRankUpLabel;

    public Func<string> m_NotRankUpStringCallBack;

    /// <summary>
    /// 把行放进格子, 按顺序排好.
    /// </summary>
    public void AddCell(GameObject vCell)
    {
        vCell.transform.parent = m_Grid.transform;
        vCell.transform.localScale = Vector3.one;
        vCell.transform.localPosition = Vector3.zero;
        m_Grid.Reposition();
    }

    /// <summary>
    /// 行 vFrom 移到 vTo, 其间的行各让一格.
    /// </summary>
    public void MoveCell(int vFrom, int vTo)
    {
        Transform tCell = GameObjectByIndex(vFrom).transform;
        tCell.SetSiblingIndex(vTo);
        m_Grid.Reposition();
        ScrollTo(vTo, m_VisibleCount);
    }

    public void ShowNotRankUp()
    {
        if (m_NotRankUpStringCallBack != null && m_NotRankUpLabel != null)
        {
            m_NotRankUpLabel.text = m_NotRankUpStringCallBack();
            m_NotRankUpLabel.gameObject.SetActive(true);
        }
    }
}
