/*
 * Runs the reward panel that follows the PVP rank list. On the OnHandlePhaseRightShow message it
 * stores the UIResultPVP sender, builds the grid cells (gold in cell 0, PVP points in cell 1) and
 * starts SlideIn with m_DurationPerPhase. When the slide finishes, it fills the cells one at a
 * time. Each cell's SetValue animation calls back OnHandleItemAniFinish, which parses the cell's
 * name to move on to the next index, so cell names must stay their indices.
 */
using UnityEngine;

public class UIResultPVPRight0stMgr : UIResultRight0stMgrBase
{
    private UIResultPVP m_Info;

    protected override void Start()
    {
        base.Start();
    }

    private void OnHandlePhaseRightShow(UIResultPVP arg)
    {
        m_Info = arg;
        InitGridItem();
        TweenPosition_Extern tweenPos = SlideIn(m_Info.m_DurationPerPhase);
        EventDelegate.Set(tweenPos.onFinished, OnSlideInFinish);
    }

    private void InitGridItem()
    {
        for (int i = 0; i < m_ItemCount; i++)
        {
            GameObject tempObj = Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(tempObj, m_Grid.gameObject);
            NGUITools.SetLayer(tempObj, m_Grid.gameObject.layer);
            tempObj.name = i.ToString();

            UIResultRight0stItem item = tempObj.GetComponent<UIResultRight0stItem>();
            switch (i)
            {
                case 0:
                    item.SetDes("奖金");
                    item.SetType(zenvodor.app.scene.InsConditionType.GoldCount);
                    break;
                case 1:
                    item.SetDes("积分");
                    item.SetType(zenvodor.app.scene.InsConditionType.IntegralPVP);
                    break;
                default:
                    break;
            }
        }
        // Static counter shared by all UIResultRight0stItem cells, reset here before any new cell
        // gets its value.
        UIResultRight0stItem.m_LabelFinishSlideCount = 0;
		m_Grid.Reposition();
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
			Transform tranBG = m_Grid.transform.GetChild(i);
			// Shifts each cell right by its index times m_ItemGradient after Reposition, giving a
			// staircase: with a gradient of 20, cell 2 sits 40 units right of its grid slot.
			tranBG.localPosition = new Vector3(tranBG.localPosition.x + i * m_ItemGradient,
                 tranBG.localPosition.y, tranBG.localPosition.z);
        }
    }

    private void OnSlideInFinish()
    {
        SetValueByIndex(0);
    }
    
    private void SetValueByIndex(int vIndex)
    {
        GameObject tempObj = m_Grid.transform.GetChild(vIndex).gameObject;
        UIResultRight0stItem item = tempObj.GetComponent<UIResultRight0stItem>();
        int maxValue = 10000;
        int goalValue = (int)m_Info.GetPlayerGoldCount();
        zenvodor.app.scene.InsConditionType conditionType = zenvodor.app.scene.InsConditionType.GoldCount;
        switch (vIndex)
        {
            case 0:
                maxValue = 10000;
                goalValue = (int)m_Info.GetPlayerGoldCount();
                conditionType = zenvodor.app.scene.InsConditionType.GoldCount;
                break;
            case 1:
                LogManager.Log("m_Info.m_Info.m_CarPlayerRank:" + m_Info.m_Info.m_CarPlayerRank);
                // Points depend on the race size and the player's 1-based rank, hence rank - 1 as
                // the table index (rank 1 reads entry 0). An unfinished player in a six-player
                // race gets 0, and any other size keeps the gold defaults set above.
                if (m_Info.m_Info.m_PlayerNum == 2)
                {
                    maxValue = (int)DataConfigGame.PVPTwoIntegralMax();
                    goalValue = (int)DataConfigGame.PVPTwoIntegralByIndex(m_Info.m_Info.m_CarPlayerRank - 1);
                }
                else if (m_Info.m_Info.m_PlayerNum == 6)
                {
                    maxValue = (int)DataConfigGame.PVPSixIntegralMax();
                    goalValue = (int)(m_Info.m_Info.m_IsFinish ? DataConfigGame.PVPSixIntegralByIndex(m_Info.m_Info.m_CarPlayerRank - 1) : 0);
                }
                conditionType = zenvodor.app.scene.InsConditionType.IntegralPVP;
                break;
            default:
                break;
        }
        item.SetValue(goalValue, maxValue, true, conditionType, OnHandleItemAniFinish, 0.4f);
    }

    private void OnHandleItemAniFinish(GameObject vObj)
    {
        int curIndex = int.Parse(vObj.name);
        curIndex++;
        // Stops after the last cell, so the chain ends without asking SetValueByIndex for a child
        // that does not exist.
        if (curIndex < m_Grid.transform.childCount)
        {
            SetValueByIndex(curIndex);
        }
    }

    private void OnHandle0stFinishAnimation()
    {
        SendMessageUpwards("OnHandlePhaseButtonShow", SendMessageOptions.DontRequireReceiver);
    }
}
