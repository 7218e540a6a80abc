/*
 * Runs the ranking panel's sequence. First the panel slides in, and after its tween ends the grid
 * rows fade in one after another. After the fade, the list scrolls to the player's row and lights
 * it, then the rank label counts from the old rank to the new one. When the rank finishes, a
 * number effect is spawned and the continue collider is enabled. Clicking it removes the collider
 * and slides the panel out, and the slide-out's end calls OnSlideOutFinish, which subclasses must
 * override.
 */
using UnityEngine;
using System.Collections;

public class UIResultRight1stMgrBase : UIResultRightMgrBase
{
    public GameObject m_ContinueBoxClider;
    public GameObject m_LabelRoot;

    public UILabel m_LabelRank;
    public int m_OldRank;
    public int m_NewRank;

    //动画
    public GameObject m_LankNumAniParent;
    public GameObject m_CreateLankNumAni;
    public Vector3 m_EulerAnglesForGridRotate = new Vector3(0, 0, 14);
    public int m_VisibleCount = 6;
    public string m_RankPostfix = "名";


    /// <summary>
    /// Hides the continue collider and the rank label until the sequence reaches them, and wires
    /// the click once.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (m_ContinueBoxClider != null)
        {
            m_ContinueBoxClider.SetActive(false);
        }
        m_LabelRoot.SetActive(false);
        if (m_ContinueBoxClider != null)
        {
            UIEventListener.Get(m_ContinueBoxClider).onClick = OnContinueClicked;
        }
    }

	public void PanelSlideInAndVisibleGridItem_Rank_ContinueLabel(float vPhaseSpeed,float vDurationPerPhase)
	{
		TweenPosition_Extern tempTween = SlideIn(vDurationPerPhase, 0);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
        // Waits for the slide-in tween's delay plus duration before fading the rows.
        StartCoroutine(WaitTimeVisibleGridItem(tempTween.delay +tempTween.duration,vPhaseSpeed,vDurationPerPhase));
	}

    IEnumerator WaitTimeVisibleGridItem(float vTime, float vPhaseSpeed, float vDurationPerPhase)
	{
		yield return new WaitForSeconds(vTime);
		for (int i = 0; i < m_ItemCount; ++i)
		{
			Transform tran = m_Grid.transform.GetChild(i);
			TweenAlpha_Extern tweenAlpha = tran.GetComponentInChildren<TweenAlpha_Extern>();
			//让最后显示的ROW,显示完后,缩回去
			//前(m_VisibleCount - 1),ROW分别依次显示完.
			//除非ItemCount小于VisibleCount
			if (i >= m_VisibleCount - 1)
			{
				tweenAlpha.delay = m_VisibleCount * vPhaseSpeed / 2;
				tweenAlpha.duration = 0.01f;
				if (i == m_VisibleCount - 1)
					EventDelegate.Set(tweenAlpha.onFinished, OnVisibleGridItemFinish);
			}
			else
			{
				//特殊处理,ItemCount小于VisibleCount
				if (m_ItemCount < m_VisibleCount && i == m_ItemCount - 1)
					OnVisibleGridItemFinish();
				tweenAlpha.delay = i*vPhaseSpeed/2;
				tweenAlpha.duration = vDurationPerPhase / 2;
			}
			tweenAlpha.enabled = true;
            tweenAlpha.PlayForward();
	}
        //特殊处理,完全没item的
        if (m_Grid.transform.childCount == 0)
        {
            // With no rows, the next step is still reached so the sequence does not stall.
            OnVisibleGridItemFinish();
        }
	}
	void OnVisibleGridItemFinish()
	{
        //滚动完了后点亮我们的ITEM
		if (ScrollTo(m_NewRank - 1,m_VisibleCount))
		{
			//保证滚动完后我们的ITEM再点亮
			Invoke("LightUpMe",0.7f);
		}
		else
		{
			// If no scroll happened, the delay grows with the rank, e.g. rank 3 waits 0.6 s.
			Invoke("LightUpMe",0.2f*m_NewRank);
		}
	}
    void LightUpMe()
    {
	    // The local gameObject hides the component's own property. The rank label is still shown
	    // below even if no row exists at this index.
	    GameObject gameObject = GameObjectByIndex(m_NewRank - 1);
	    if (gameObject != null)
	    {
            SoundManager.Singleton().m_SoundEffect.Play("UIResultRank");
            UIResultRight1stItem tempItem = gameObject.GetComponent<UIResultRight1stItem>();
            tempItem.ShowLightUpAni();
            tempItem.ItemIsMe = true;
        }
	    StartCoroutine(WaitForShowLank(m_LightUpMeTime));
    }

    protected IEnumerator WaitForShowLank(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        //排名
        m_LabelRoot.SetActive(true);
        m_LabelRank.m_PostfixStr = Localization.Get(m_RankPostfix);
        // Equal ranks skip the slide: a rank of 0 displays as 1, and the finish handler is called
        // directly so the sequence continues.
        if (m_OldRank != m_NewRank)
        {
            m_LabelRank.OnFinishLabelSlide = OnHandleFinishLabelSlide;
            m_LabelRank.SlideTo(m_OldRank, m_NewRank, GlobalConst.SLIDE_SPEED);
        }
        else
        {
            m_LabelRank.text = (m_NewRank == 0 ? "1" : m_NewRank.ToString()) + Localization.Get(m_RankPostfix);
            OnHandleFinishLabelSlide(m_LabelRank);
        }
    }
    protected virtual void OnHandleFinishLabelSlide(UILabel vLabel)
    {
        SoundManager.Singleton().m_SoundEffect.Play("UIResultRank");
        NGUITools.SetLayerWithAttach((UnityEngine.Object.Instantiate(m_CreateLankNumAni)) as GameObject, m_LankNumAniParent, new Vector3(-381, 629, 0));
        if (m_ContinueBoxClider != null)
        {
            m_ContinueBoxClider.SetActive(true);
        }
    }
    void OnContinueClicked(GameObject vGo)
    {
        // The collider is cleared and destroyed, so the slide-out can only be started once.
        vGo.SetActive(false);
        UIEventListener.Get(vGo).onClick = null;
        Destroy(vGo);
	    TweenPosition_Extern tempTween = SlideOut();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Out");
        //滑出结束后调用OnSlideOutFinish
        EventDelegate.Set(tempTween.onFinished, OnSlideOutFinish);
    }
    protected virtual void OnSlideOutFinish()
    {
       Debug.LogError("u should inherit this method"); 
    }
}
