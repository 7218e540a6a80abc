/*
 * Shows the icon that matches the current control setting whenever this object is enabled. It
 * keeps that icon's Animator running at normal speed regardless of game time scale.
 */
using UnityEngine;

public class UIMainGame_GreenHand_Control_Hint_Icon : MonoBehaviour
{
    public GameObject[] mIconObject;

    int mControlIndex;

    void OnEnable()
    {
        InitWithCurrentControlIndex(GlobalValueManager.GetIsEnableOtherControl());
    }

    #region 对外接口
    public void InitWithCurrentControlIndex(int ControlIndex)
    {
        mControlIndex = ControlIndex;

        for(int i = 0; i < mIconObject.Length;i++)
        {
            mIconObject[i].SetActive(false);  
        }

        // The first loop already hid every icon, so this only activates the one at ControlIndex.
        for(int i = 0; i < mIconObject.Length;i++)
        {
            if(i == ControlIndex)
            {
                mIconObject[i].SetActive(true);
                return;
            }
        }
    }
    #endregion

    void Update()
    {
        // mControlIndex must be a valid index into mIconObject, because this runs every frame.
        if (mIconObject[mControlIndex].GetComponent<Animator>() != null)
        {
            // Cancels time scaling; for example, timeScale 0.5 gives speed 2.
            mIconObject[mControlIndex].GetComponent<Animator>().speed = 1 / Time.timeScale;
        }
    }
}
