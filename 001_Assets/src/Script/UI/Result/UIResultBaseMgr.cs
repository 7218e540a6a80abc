/*
 * Base classes for result-screen panels that slide into view with NGUI tweens and play a sound as
 * each part enters. The left panel's grid rows are shifted right by m_SlideDelta, then each is
 * tweened back left on a staggered delay. The right panel shifts itself right by the same amount
 * in Start, tweens back in with SlideIn, and runs the same tween in reverse with SlideOut.
 * Subclasses hook in through OnContinueClicked and OnTweenPosFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhaseInfomation
{
	//UIResultMgr中的Phase相关变量
    public float m_PhaseSpeed;
    public float m_DurationPerPhase;
    public List<UIResultPahseInfo> m_PhaseInfoContainer;
}
public class UIResultScrollViewMgrBase : Controller
{
    public UIGrid m_Grid;
    public GameObject m_CellItem;
    public int m_ItemCount = 5;
    public float m_SlideDelta = 2600;

    public bool ScrollTo(int vIndex, int vVisibleCount)
    {
        UIScrollView scrollView = m_Grid.transform.parent.GetComponent<UIScrollView>();
        // Scrolls only once the index passes the visible window: with index 7 and 5 visible rows
        // the distance is 3 and the view scrolls; index 4 gives 0 and returns false.
        int scrollDistance = vIndex - (vVisibleCount - 1);
        if (scrollDistance > 0)
        {
            scrollView.ScrollTo(scrollDistance, false);
            return true;
        }
        else
        {
            return false;
        }
    }

    public GameObject GameObjectByIndex(int vIndex)
    {
        // GetChild throws on an out-of-range index; this turns that into a warning and a null,
        // which callers must check.
        try
        {
            return m_Grid.transform.GetChild(vIndex).gameObject;
        }
        catch (System.Exception)
        {
            Debug.LogWarning("Transform child out of bounds index:" + vIndex);
            return null;
        }
    }
}
public class UIResultLeftMgrBase : UIResultScrollViewMgrBase
{
    public GameObject m_ContinueBoxClider;
    public GameObject m_ObjectNextShow;

    protected virtual void Start()
    {
        // Hidden until SetContinueBoxCliderVisible; the default click handler hides it again.
        m_ContinueBoxClider.SetActive(false);
        UIEventListener.Get(m_ContinueBoxClider).onClick = OnContinueClicked;
    }
    protected void SetContinueBoxCliderVisible()
    {
        m_ContinueBoxClider.SetActive(true);
    }
    protected virtual void OnContinueClicked(GameObject vGo)
    {
        vGo.SetActive(false);
    }
    
	protected void SlideItemInFromRight(float vPhaseSpeed, float vDurationPerPhase)
	{
        for (int vIndex = 0; vIndex < m_Grid.transform.childCount; ++vIndex)
        {
            Transform tran = m_Grid.transform.GetChild(vIndex);
            TweenPosition_Extern tempTween = tran.GetComponent<TweenPosition_Extern>();
            tempTween.from = tran.transform.localPosition;
            tempTween.to = new Vector3(tran.transform.localPosition.x - m_SlideDelta, tran.transform.localPosition.y, tran.transform.localPosition.z);
            // Rows start one after another: with a phase speed of 0.1, row 3 starts at 0.3
            // seconds, and its sound coroutine waits the same delay.
            tempTween.delay = vIndex * vPhaseSpeed;
            StartCoroutine(WaitTimePlaySlideInSound(tempTween.delay));
            tempTween.duration = vDurationPerPhase;
            // Set replaces earlier handlers, so calling this again does not stack callbacks.
            EventDelegate.Set(tempTween.onFinished, OnTweenPosFinish);
            tempTween.enabled = true;
			tempTween.PlayForward();

        }
	}
    IEnumerator WaitTimePlaySlideInSound(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
    }
    protected void MoveItemToRight()
    {
        for (int vIndex = 0; vIndex < m_Grid.transform.childCount; ++vIndex)
        {
            Transform tran = m_Grid.transform.GetChild(vIndex);
            // Pairs with SlideItemInFromRight, whose target is the current x minus m_SlideDelta,
            // so rows moved here first end back at their laid-out x.
            tran.transform.localPosition = new Vector3(tran.transform.localPosition.x + m_SlideDelta, tran.transform.localPosition.y, tran.transform.localPosition.z);
        }
    }
    protected virtual void OnTweenPosFinish()
    {
    }
}

[RequireComponent(typeof(TweenPosition_Extern))]
public class UIResultRightMgrBase : UIResultScrollViewMgrBase
{
    protected float m_LightUpMeTime = 0.3f;
    protected virtual void Start()
    {
        // Starts the panel off to the right; SlideIn's target subtracts the same delta to return
        // it.
        transform.localPosition = new Vector3(transform.localPosition.x + m_SlideDelta, transform.localPosition.y, transform.localPosition.z);
    }
    
    protected TweenPosition_Extern SlideIn(float vDuration, float vDelay = 0)
	{
		TweenPosition_Extern tempTween = GetComponent<TweenPosition_Extern>();
		tempTween.from = transform.localPosition;
        tempTween.to = new Vector3(transform.localPosition.x- m_SlideDelta, transform.localPosition.y, transform.localPosition.z);
        tempTween.duration = vDuration;
        tempTween.delay = vDelay;
        tempTween.enabled = true;
		tempTween.PlayForward();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
        return tempTween;
	}
	protected TweenPosition_Extern SlideOut()
	{
		TweenPosition_Extern tempTween = GetComponent<TweenPosition_Extern>();
		tempTween.enabled = true;
		// Runs back toward the tween's from position, which SlideIn set to the offset position.
		tempTween.PlayReverse();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Out");
        return tempTween;
	}
}
