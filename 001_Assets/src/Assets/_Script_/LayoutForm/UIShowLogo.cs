/*
 * Shows the logo, waits one second after its fade-in ends, fades it out, then opens the loading
 * progress window. With a duration of 0.5 and no delay, the fade-out starts at 1.5 s and loading
 * opens at 2 s.
 */
using UnityEngine;
using System.Collections;
using static GameEvent;

public class UIShowLogo : UIBase {
	public GameObject mainPanel;
	private TweenAlpha_Extern tweenAlpha;
    // Use this for initialization
    void Start () {
		tweenAlpha = mainPanel.GetComponent<TweenAlpha_Extern>();
        StartCoroutine(ShowLogo());
	}
    IEnumerator ShowLogo() {
        yield return new WaitForSeconds(1f + tweenAlpha.duration + tweenAlpha.delay);
        tweenAlpha.PlayReverse();
        yield return new WaitForSeconds(tweenAlpha.duration + tweenAlpha.delay);
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UILoadingProgress");
        
    }
    // Update is called once per frame
    void Update () {
        
    }
}
