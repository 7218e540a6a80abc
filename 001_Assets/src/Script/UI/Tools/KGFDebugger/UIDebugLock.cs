/*
 * Hides this lock and shows m_VisibleRoot, either on Start when the build is not a release or
 * unLock is already set, or on a click whose trimmed label text matches
 * DataConfigGame.CarTeam_gameStartTimeTxt.
 */
using UnityEngine;

public class UIDebugLock : Controller
{
    /// <summary>
    /// Static, so once a click sets it, every later instance hides itself in Start for the rest of
    /// the session.
    /// </summary>
    public static bool unLock = false;
    public UILabel m_Lable;
    public GameObject m_VisibleRoot;

    void Start()
    {
        if (!GlobalConst.IsRelease || unLock)
        {
            gameObject.SetActive(false);
            m_VisibleRoot.SetActive(true);
        }
    }

    public void OnButtonClick()
    {
        if (DataConfigGame.CarTeam_gameStartTimeTxt == m_Lable.text.Trim())
        {
            unLock = true;
            m_VisibleRoot.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
