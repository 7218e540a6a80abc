/*
 * Turns on the first UISpriteAnimation found on this object or its children.
 */
using UnityEngine;

public class UIMainGame_Finish_Delegate : MonoBehaviour {

	public void PlayAni()
	{
		transform.GetComponentInChildren<UISpriteAnimation>().enabled = true;
	}
}
