/*
 * Runs the bounty screen's right panel. It starts when the left manager forwards
 * OnHandlePhaseRightShow on continue. The handler reloads the level data, builds one grid row per
 * level account entry and slides the panel in. When the slide ends, rows animate their values one
 * at a time. Each row's finish callback reads the row index back from the object name and starts
 * the next row, until the last grid child.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;

public class UIResultBounty0stMgr : UIResultRight0stMgrBase
{
    UIResultBountyItemInfo m_Info = null;
    LevelDataInfo m_CurrentLevelInfo;
    /// <summary>
    /// Reads through m_CurrentLevelInfo, so it is only usable after OnHandlePhaseRightShow has set
    /// that field.
    /// </summary>
    List<LevelDataInfo.Accounts> m_AccoutList { get { return m_CurrentLevelInfo.m_AccoutList; } }
    protected override void Start()
    {
        base.Start();
    }
    void OnHandlePhaseRightShow(UIResultBountyItemInfo arg)
    {
        m_Info = arg;
        m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_ResultInfo.resultInfo.m_ID);
        InitGridItem();
        TweenPosition_Extern comp = SlideIn(m_Info.m_DurationPerPhase);
        EventDelegate.Set(comp.onFinished, OnSlideInFinish);
    }
    void InitGridItem()
    {
        for (int i = 0; i < m_AccoutList.Count; i++)
        {
            GameObject obj = Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(obj, m_Grid.gameObject);
            NGUITools.SetLayer(obj, m_Grid.gameObject.layer);
            // The index is stored as the name so that OnHandleItemAniFinish can recover it with
            // int.Parse.
            obj.name = i.ToString();
            LevelDataInfo.Accounts account = m_AccoutList[i];
            UIResultRight0stItem comp = obj.GetComponent<UIResultRight0stItem>();
            comp.SetType((InsConditionType)account.m_Type);
            comp.SetDes(account.m_Description);
        }
        // Resets a counter that is static, shared by every UIResultRight0stItem, before the new
        // rows animate.
        UIResultRight0stItem.m_LabelFinishSlideCount = 0;
        m_Grid.Reposition();
    }
    void OnSlideInFinish()
    {
        SetValueByIndex(0);
    }
    private void SetValueByIndex(int vIndex)
    {
        LevelDataInfo.Accounts account = m_AccoutList[vIndex];
        // Assumes the grid's child order matches the account list order, as built by InitGridItem.
        GameObject obj = m_Grid.transform.GetChild(vIndex).gameObject;
        UIResultRight0stItem comp = obj.GetComponent<UIResultRight0stItem>();
        // 50 is kept only when there is no result info.
        float val = 50;
        if (m_Info.m_ResultInfo != null)
        {
            val = ValueByTypeAndInfo((InsConditionType)account.m_Type, m_Info.m_ResultInfo.resultInfo);
        }
        int maxValue = account.m_Max;
        // An entry with both type and max equal to -1 takes its max from the result. For example,
        // val 120 with a destroyed robber gives SetValue(120, 120, ...), and with none it gives
        // SetValue(120, 0, ...).
        if (account.m_Type == -1 && account.m_Max == -1)
        {
            if (m_Info.m_ResultInfo.carPlayerInfo.mCurrentDestroyCarRob > 0)
            {
                maxValue = (int)val;
            }
            else
            {
                maxValue = 0;
            }
        }
        comp.SetValue((int)val, maxValue, account.m_DirectRatio, (InsConditionType)account.m_Type, OnHandleItemAniFinish);
    }
    void OnHandleItemAniFinish(GameObject vObj)
    {
        int index = int.Parse(vObj.name);
        index++;
        // Stops the chain after the last grid child, so each row animates exactly once.
        if (index < m_Grid.transform.childCount)
        {
            SetValueByIndex(index);
        }
    }

    void OnHandle0stFinishAnimation()
    {
        SendMessageUpwards("OnHandlePhaseButtonShow", SendMessageOptions.DontRequireReceiver);
    }
}
