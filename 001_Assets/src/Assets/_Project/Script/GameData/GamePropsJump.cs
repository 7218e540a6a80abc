/*
 * Bobs the object between 0 and 6 units above its starting local position: each frame it eases
 * toward the target height and flips the target once within 0.1 of it.
 */
using UnityEngine;

public class GamePropsJump : MonoBehaviour {
    public float JumpSpeed = 0.4f;
    private float JumpHeight = 6;
    void Start() {
        OriginPos = transform.localPosition;
    }
    private float mCurrentJumpHeight;
    private Vector3 OriginPos;
    void Update() {
        mCurrentJumpHeight = Mathf.Lerp(mCurrentJumpHeight, JumpHeight, Time.deltaTime * JumpSpeed);
        transform.localPosition = OriginPos + Vector3.up * mCurrentJumpHeight;
        if (Mathf.Abs(mCurrentJumpHeight - JumpHeight) < 0.1f) {
            if (JumpHeight > 1) {
                JumpHeight = 0;
            }
            else {
                JumpHeight = 6;
            }
        }
    }
}
