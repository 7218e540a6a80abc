/*
 * Switches the account login panel between its pages by keeping exactly one GameObject in UI_Login
 * active. The page index comes either as the ShowUI argument or through the page event, which
 * ChangeToPage and each page controller raise.
 */
using UnityEngine;

public class UILoginAccount : UIBase
{
    public GameObject[] UI_Login;

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // pSender must be a boxed int; a null or non-int argument makes this cast throw. An index
        // outside the array leaves every page inactive.
        int idx = (int)pSender;

        for (int i = 0; i < UI_Login.Length; i++)
        {
            if (i == idx)
                UI_Login[i].SetActive(true);
            else
                UI_Login[i].SetActive(false);
        }
    }

    private void OnEnable()
    {
        // The listener exists only while this object is enabled, so page events sent while it is
        // disabled are lost.
        RegistEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, OnHandleShowLoginPage);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, OnHandleShowLoginPage);
    }

    private object OnHandleShowLoginPage(object vArg)
    {
        int idx = (int)vArg;

        for (int i = 0; i < UI_Login.Length; i++)
        {
            if (i == idx)
                UI_Login[i].SetActive(true);
            else
                UI_Login[i].SetActive(false);
        }

        return null;
    }

    public void ChangeToPage(int idx)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
    }
}
