/*
 * Shows the first child only while it is within a squared distance of 150000 from the main camera,
 * rechecking on two of every three frames. At exactly 150000 the current state is kept.
 */
using UnityEngine;

public class GamePropsEffectControl : MonoBehaviour {
    private Transform cacheTrans;
    void Awake() {
        cacheTrans = this.transform.GetChild(0);
    }

    void Update() {
        if (Camera.main == null ||  Time.frameCount % 3 == 0) {
            return;
        }
        if (cacheTrans.gameObject.activeSelf == false) {
            if ((cacheTrans.position - Camera.main.transform.position).sqrMagnitude < 150000.0f) {
                cacheTrans.gameObject.SetActive(true);
            }
        }
        if (cacheTrans.gameObject.activeSelf == true) {
            if ((cacheTrans.position - Camera.main.transform.position).sqrMagnitude > 150000.0f) {
                cacheTrans.gameObject.SetActive(false);
            }
        }
    }
}
