/*
 * Adjusts login buttons at Start. The tourist button hides itself, and other buttons move to
 * TargetPosition, when the login type is 1 or tourist login is disabled.
 */
using UnityEngine;

public class UILogin_Tourist_Button : MonoBehaviour
{	
	public Vector3 TargetPosition;
	public bool IsTouristButton = false;
	
	public UILogin_Tourist_Button ()
	{
	}
	
	void Start ()
	{
		if (IsTouristButton) {
			if (GlobalValueManager.GetLoginType () == 1 || !DataConfigAppMaster.Singleton ().m_Info.GetPlatformTouristLogin ()) {
				gameObject.SetActive (false);
				return;
			}
		}	
		if (!IsTouristButton) {
			if (GlobalValueManager.GetLoginType () == 1 || !DataConfigAppMaster.Singleton ().m_Info.GetPlatformTouristLogin ()) {
				gameObject.transform.localPosition = TargetPosition;
			}
		}
	}
}
