/*
 * Shows the PVP race result. ShowUI takes a UIResultPVPInfo and builds one rank row per racer
 * under a grid. It then animates the rank label toward the player's rank, and after that same
 * delay slides every row in, staggered, with a sound per row. When the last row's tween finishes,
 * it broadcasts OnHandlePhaseRightShow with itself, which UIResultPVPRight0stMgr handles to start
 * the reward panel. The _Get helpers read from m_Info and return fixed values when m_Info is null,
 * and ClickExit leaves for the main interface only once, guarded by IsExit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIResultPVP : UIResultBase
{
    public UIResultPVPInfo m_Info;
    public UILabel m_RankNumberLabel;
    public GameObject m_RankItem;
    public UIGrid m_InitNode;
    /// <summary>
    /// Set by ClickExit so that repeated clicks send the exit events only once; OnHandleReLogin
    /// clears it again.
    /// </summary>
    private bool IsExit = false;
    private List<UIResultPVPRankItem> m_RankItemList = new List<UIResultPVPRankItem>();
    /// <summary>
    /// Seconds the rank label gets to reach the player's rank; it is also the delay before
    /// SlideInItem runs, so the rows start moving only after the number settles.
    /// </summary>
    private float m_ShowRankDuration = 0.4f;

    public override void ShowUI( object pSender )
    {
        base.ShowUI(pSender);
        // Any other payload type leaves m_Info as it was, and with m_Info null the getters below
        // return fixed values (6 racers, rank 2, 1000 gold).
        if (pSender is UIResultPVPInfo)
        {
            m_Info = pSender as UIResultPVPInfo;
        }
       
        InitUI();
    }

    private int _GetPlayerCount()
    {
        if (m_Info == null)
        {
            return 6;
        }
        return m_Info.resultInfo.m_AIInfo.Count;
    }

    private string _GetNameByIndex(int vIndex)
    {
        if (m_Info == null)
        {
            return "Test:" + vIndex;
        }
        return m_Info.resultInfo.m_AIInfo[vIndex].Name;
    }

    private int _GetRankByIndex(int vIndex)
    {
        if (m_Info == null)
        {
            return vIndex;
        }
        return m_Info.resultInfo.m_AIInfo[vIndex].m_Number;
    }

    private int _GetCostTimeByIndex(int vIndex)
    {
        if (m_Info == null)
        {
            return vIndex;
        }
        return m_Info.resultInfo.m_AIInfo[vIndex].m_CostTime;
    }

	private int _GetPlayerRank()
	{
		if (m_Info == null)
		{
			return 2;
		}
		return m_Info.m_CarPlayerRank;
	}

    public uint GetPlayerGoldCount()
    {
        if (m_Info == null)
        {
            return 1000;
        }
        return m_Info.resultInfo.m_GoldCount;
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        
    }

    private void InitUI()
    {
        for (int i = 0; i < _GetPlayerCount(); i++)
        {
            UIResultPVPRankItem item = (Instantiate(m_RankItem) as GameObject).GetComponent<UIResultPVPRankItem>(); 
            OtherTool.FixTransformParent(m_InitNode.transform, item.transform);
            item.InitWithInfo(_GetNameByIndex(i), _GetRankByIndex(i), _GetCostTimeByIndex(i));
            // OnTweenPosFinish parses this index name back to tell which row finished, so it must
            // stay a plain integer.
            item.gameObject.name = i.ToString();
            m_RankItemList.Add(item);
        }
        m_InitNode.Reposition();
		m_RankNumberLabel.SlideToByDuration(8, _GetPlayerRank(), m_ShowRankDuration);  
        Invoke("SlideInItem", m_ShowRankDuration);
    }

    private void SlideInItem()
    {
        TweenPosition_Extern tp1 = m_InitNode.GetComponent<TweenPosition_Extern>();
        // Rows travel the grid tween's own x distance, subtracted from where each row sits: if
        // from.x is 0 and to.x is 600, each row moves 600 units left.
        float dis = tp1.to.x - tp1.from.x;
        for (int i = 0; i < m_InitNode.transform.childCount; i++)
        {
            Transform tranChild = m_InitNode.transform.GetChild(i);
            TweenPosition_Extern tp = tranChild.GetComponent<TweenPosition_Extern>();
            tp.from = tranChild.transform.localPosition;
            tp.to = new Vector3(tranChild.transform.localPosition.x - dis, tranChild.transform.localPosition.y,
                                    tranChild.transform.localPosition.z);
            // Staggers rows by index: with an m_PhaseSpeed of 0.1, row 3 starts 0.3 s after row 0,
            // and its sound coroutine waits the same delay.
            tp.delay = i * m_PhaseSpeed;

            StartCoroutine(WaitTimePlaySlideInSound(tp.delay));

            tp.duration = m_DurationPerPhase;
            EventDelegate.Set(tp.onFinished, OnTweenPosFinish);
            tp.enabled = true;
            tp.PlayForward();
            
        }
    }

	private IEnumerator WaitTimePlaySlideInSound(float vTime)
	{
		yield return new WaitForSeconds(vTime);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
	}

    protected void OnTweenPosFinish()
    {
        TweenPosition_Extern tween = UITweener_Extern.current as TweenPosition_Extern;
        int value = int.Parse(tween.gameObject.name);
        // Only the last child's finish triggers the next phase; BroadcastMessage reaches this
        // GameObject and its children and requires no receiver.
        if (value == m_InitNode.transform.childCount -1)
        {
            BroadcastMessage("OnHandlePhaseRightShow", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void ClickExit()
    {
        if (IsExit)
        {
            return;
        }
        IsExit = true;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        
        DataLevelSendInfo levelData = new DataLevelSendInfo();
        levelData.ID = 01000;
        levelData.MainType = 12;
        levelData.SubType = 0;
        levelData.MapPrefab = "Scene_0_1";
        SendEvent( GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL , levelData);
    }

    object OnHandleReLogin(object arg)
    {
        IsExit = false;
        return null;
    }
}
