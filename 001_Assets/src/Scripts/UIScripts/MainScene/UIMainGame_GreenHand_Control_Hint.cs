/*
 * Shows a tutorial control hint with a fading panel, a title, text and one of several icons.
 * ShowGreenHandHint activates the panel and picks text by the current control setting.
 */
using UnityEngine;

public class UIMainGame_GreenHand_Control_Hint : UIBase
{
    public TweenAlpha mGreenHandShowAni;

    public UILabel mGreenHandHintLabel;

    public UILabel mGreenHandHintTitle;

    public GameObject[] mIconObject;

    void Start()
    {
        mGreenHandShowAni.gameObject.SetActive(false);
    }

    #region 对外接口
    //设置提示标题
    public void ShowGreenHandTitle(string ShotTitle)
    {
        mGreenHandHintTitle.text = ShotTitle;
    }

    //显示图标
    public void ShowIcon(int Index)
    {
        // Shows only the icon at Index; an Index outside the array hides them all.
        for(int i = 0; i < mIconObject.Length;i++)
        {
            if(i == Index)
            {
                mIconObject[i].SetActive(true);
            }
            else
            {
                mIconObject[i].SetActive(false);
            }
        }
    }

    //显示提示
    public void ShowGreenHandHint(string ShotTitle,string[] ShowTxt,int Index)
    {
        mGreenHandShowAni.gameObject.SetActive(true);

        // A control setting above 1 selects ShowTxt[1], otherwise ShowTxt[0]. For example, a
        // setting of 2 needs ShowTxt to hold at least two entries.
        mGreenHandHintLabel.text = ShowTxt[GlobalValueManager.GetIsEnableOtherControl() > 1 ? 1 : 0];

        ShowGreenHandTitle(ShotTitle);

        ShowIcon(Index);
    }

    //隐藏提示
    public void HideGreenHandHint()
    {
        mGreenHandShowAni.gameObject.SetActive(false);
    }

    public void ClickExit()
    {

    }
    #endregion
}
