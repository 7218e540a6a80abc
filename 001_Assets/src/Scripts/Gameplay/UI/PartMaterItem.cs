/*
 * Fills one material row from an item config: the prop grid shows the item, the intro label shows
 * its intro, and the count label shows how many of that item id the player holds now.
 */
using UnityEngine;

/// <summary>
/// PartMaterItem, 材料不足提示里的一条: 材料的图标, 名字, 介绍和已拥有的数量.
/// </summary>
public class PartMaterItem : MonoBehaviour
{
    public PropGridPane m_propGrid;
    public UILabel m_introLabel;
    public UILabel m_numLabel;

    public void fillInfo(ItemConfigInfo info)
    {
        m_propGrid.setInfo(info);
        m_introLabel.text = info.Intro;
        m_numLabel.text = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(info.ID).ToString();
    }
}
