/*
 * Shows or hides the accelerator and steering controls, each by its own flag.
 */
using UnityEngine;

public class UIMainGame_Component_Control : MonoBehaviour {

	//方向按钮和油门按钮
	public GameObject mDirectionControl;
	public GameObject mAccelerationControl;

	public void SetIsShowControl(bool IsShowAcceleration, bool IsShowDirection)
	{
		mAccelerationControl.SetActive(IsShowAcceleration);
		mDirectionControl.SetActive(IsShowDirection);
	}
}
