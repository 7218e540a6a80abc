/*
 * Shows a whole-number time value on a label.
 */
using UnityEngine;

public class UIMainGame_PreContinue : MonoBehaviour
{
    public UILabel mTimeLabel;

    public void SetLabelTime(int TargetTime)
    {
        mTimeLabel.text = TargetTime.ToString();
    }
}
