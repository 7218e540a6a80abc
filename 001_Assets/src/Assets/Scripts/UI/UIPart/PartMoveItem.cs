/*
 * Flies an icon from one position to another over m_duration seconds, then hides it.
 */
using UnityEngine;

/// <summary>
/// PartMoveItem, 部件升级时材料图标从材料格飞向部件图标的动画.
/// </summary>
public class PartMoveItem : MonoBehaviour
{
    public UITexture m_icon;
    public TweenPosition m_tween;
    public float m_duration = 0.3f;

    public void showMove(Vector3 startPos, Vector3 endPos, Texture tex)
    {
        gameObject.SetActive(true);
        m_icon.mainTexture = tex;
        m_tween.from = startPos;
        m_tween.to = endPos;
        m_tween.duration = m_duration;
        // Set replaces earlier handlers, so repeated calls keep a single onMoveEnd.
        EventDelegate.Set(m_tween.onFinished, onMoveEnd);
        // Restarts the tween so each call flies from startPos.
        m_tween.ResetToBeginning();
        m_tween.PlayForward();
    }

    private void onMoveEnd()
    {
        gameObject.SetActive(false);
    }
}
