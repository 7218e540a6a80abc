/*
 * Draws one classic-mode map node: the stage label, one type icon copied from a template list, and
 * the star row, with an optional delayed star animation. The page manager calls ShowStar, and a
 * click reports the stored level ID back to that manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIClassicalMapNodeControl : MonoBehaviour {

    public UIClassicalMapNode_Star m_StarControl;
    public UIClassicalMapNode_Icon[] m_IconList;

    public uint LevelIndexID;

    UIClassicalMapPageManager m_Father;

    public UILabel m_NameLabel;
    public Transform m_InitPos;
    void Start()
    {

    }

    public void ShowStar(uint ExType, int IndexID, UIClassicalMapPageManager Father, LevelDataInfo CurrentLevelData, int StarCount, bool IsPlayAni)
    {
        LevelIndexID = CurrentLevelData.ID;
        m_Father = Father;
        m_StarControl.gameObject.SetActive(true);
        m_NameLabel.text = "第" + IndexID + "站 " + DataConfigScene.Singleton().GetTargetSceneName(CurrentLevelData.MapPrefab);

        // ExType-10 picks the icon index, so ExType 12 selects m_IconList[2]. Because the value is
        // unsigned, an ExType below 10 wraps to a very large number and no icon matches.
        SetIconIsShow(StarCount>0,ExType-10, IsPlayAni);

        // When animating, the stars first show empty and then fill after 1.1 s through
        // WaitShowStarAni. The star maximum is fixed at 6.
        if (StarCount > 0 && IsPlayAni)
        {
            StartCoroutine(WaitShowStarAni(ExType, StarCount));
            m_StarControl.ShowStarAni((int)CurrentLevelData.ExType, 0, 6, false);   
        }
        else
        {
            m_StarControl.ShowStarAni((int)CurrentLevelData.ExType, StarCount, 6, false);   
        }
        

    }

    void SetIconIsShow(bool IsEnable, uint TargetType, bool IsAni)
    {
        for (int i = 0; i < m_IconList.Length; ++i)
        {
            if (TargetType == i)
            {
                // Instantiates a copy of the matching template under m_InitPos, so each call adds
                // another icon.
                UIClassicalMapNode_Icon TempControl =
                    (Instantiate(m_IconList[i].gameObject) as GameObject).GetComponent<UIClassicalMapNode_Icon>();
                OtherTool.FixTransformParent(m_InitPos, TempControl.transform);
                TempControl.SetIsEnableIcon(IsEnable, IsAni);
            }
        }
    }

    public void ClickButton()
    {
        m_Father.ClickNodeItem(LevelIndexID, true);
    }

    IEnumerator WaitShowStarAni(uint ExType, int StarCount)
    {
        yield return new WaitForSeconds(1.1f);
        m_StarControl.ShowStarAni((int)ExType, StarCount, 6, true);   
    }
}
