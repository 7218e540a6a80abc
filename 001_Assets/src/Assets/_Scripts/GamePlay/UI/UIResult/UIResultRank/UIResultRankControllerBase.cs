/*
 * Base class for post-race rank screens. Subclasses supply the rows and texts; this class shows
 * the old ranking, waits, and then moves the player's row to its new place. Show relies on
 * _OldIndex and _NewIndex, so GetOldListFromNewList must run before rows are built. Show fills the
 * panel and scrolls to the old position. A coroutine then waits m_ScrollDelay seconds, either
 * moves the row up or shows the not-ranked-up state, and finally enables the continue button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIResultRankControllerBase, 比赛结束后的排名动画界面: 先按旧名次列出排名 (自己在旧的位置),
/// 滚动后自己的一行移到新名次; 名次上升时提示 OnBeginRankUpHintFadeIn, 否则 OnRankNotUpHintShow;
/// 点继续 (OnContinueButtonClicked) 交给子类.
/// </summary>
public abstract class UIResultRankControllerBase : UIBase
{
    public UIResultRankPanel m_UIResultRankPanel;
    public GameObject m_CellItemObj;
    public GameObject m_ContinueButton;
    /// <summary>
    /// Seconds between showing the old ranking and playing the change.
    /// </summary>
    public float m_ScrollDelay = 1f;

    /// <summary>
    /// The player's row in the old and new ordering; set by GetOldListFromNewList and read by Show
    /// and PlayRankChange.
    /// </summary>
    protected int _OldIndex;
    protected int _NewIndex;

    protected abstract int CellCountCallBack();
    protected abstract GameObject CellGameObjectCallBack(GameObject vObj, int vIndex);
    protected abstract RankFadeInInfo RankBecomeBetterStringCallBack(bool vBetter);
    protected abstract void OnContinueButtonClickedCallBack();
    protected abstract bool OnScrollViewScrollFinishPostHandelCallBack();

    protected virtual void Start()
    {
        InitButtonMessage(transform);
    }

    /// <summary>
    /// 由新排名得到旧排名: 自己 (vMyId 为 0 时是玩家自己, 否则是 vMyId, 如车队号) 放回旧的位置 vOldIndex;
    /// vOldIndex 不在列表里时放在最后. 记下新旧位置.
    /// </summary>
    protected List<T> GetOldListFromNewList<T>(List<T> vNewList, int vOldIndex, uint vMyId) where T : IUserIdInterface
    {
        // Works on a new list, so the caller's list keeps its order.
        List<T> tOldList = new List<T>(vNewList);
        // When no row matches the player, the last row is treated as the player's.
        _NewIndex = tOldList.Count - 1;
        for (int i = 0; i < tOldList.Count; i++)
        {
            uint tId = tOldList[i].GetUserId();
            // A vMyId of 0 asks the user info whether each id is the player; any other value is
            // compared directly.
            if (vMyId == 0 ? DataUserManager.Singleton().GetUserInfo().IsMySelf(tId) : tId == vMyId)
            {
                _NewIndex = i;
                break;
            }
        }
        // An empty list leaves both indexes at 0 and moves nothing.
        if (tOldList.Count == 0)
        {
            _NewIndex = _OldIndex = 0;
            return tOldList;
        }
        T tMySelf = tOldList[_NewIndex];
        tOldList.RemoveAt(_NewIndex);
        // vOldIndex is checked against the list without the player, so it may equal Count, which
        // appends. Example: A,Me,B,C with vOldIndex 3 removes Me from index 1, giving A,B,C, then
        // inserts it to give A,B,C,Me; _NewIndex is 1 and _OldIndex is 3.
        _OldIndex = vOldIndex >= 0 && vOldIndex <= tOldList.Count ? vOldIndex : tOldList.Count;
        tOldList.Insert(_OldIndex, tMySelf);
        return tOldList;
    }

    /// <summary>
    /// 列出旧排名, 然后播放名次的变化. vCanNotFind: 旧名次不在榜上.
    /// </summary>
    protected void Show(bool vCanNotFind)
    {
        if (m_ContinueButton != null)
            m_ContinueButton.SetActive(false);
        int tCount = CellCountCallBack();
        for (int i = 0; i < tCount; i++)
        {
            m_UIResultRankPanel.AddCell(CellGameObjectCallBack(null, i));
        }
        // Brings the player's old row into view before anything moves.
        m_UIResultRankPanel.ScrollTo(_OldIndex, m_UIResultRankPanel.m_VisibleCount);
        StartCoroutine(PlayRankChange(vCanNotFind));
    }

    private IEnumerator PlayRankChange(bool vCanNotFind)
    {
        yield return new WaitForSeconds(m_ScrollDelay);
        // A lower index means a better rank; an unchanged rank takes the not-ranked-up branch.
        bool tBetter = _NewIndex < _OldIndex;
        if (tBetter)
        {
            m_UIResultRankPanel.MoveCell(_OldIndex, _NewIndex);
            // BroadcastMessage reaches this object and its children; DontRequireReceiver avoids an
            // error when no component handles the message.
            BroadcastMessage("OnBeginRankUpHintFadeIn", RankBecomeBetterStringCallBack(true), SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            m_UIResultRankPanel.ShowNotRankUp();
            BroadcastMessage("OnRankNotUpHintShow", RankBecomeBetterStringCallBack(false), SendMessageOptions.DontRequireReceiver);
        }
        OnScrollViewScrollFinishPostHandelCallBack();
        if (m_ContinueButton != null)
            m_ContinueButton.SetActive(true);
    }

    public void OnContinueButtonClicked()
    {
        OnContinueButtonClickedCallBack();
    }
}
