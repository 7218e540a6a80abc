/*
 * Adds up frame time each Update and destroys its own game object once the total reaches TimeOut
 * seconds.
 */
using UnityEngine;

/// <summary>
/// 特效播放 TimeOut 秒后自动销毁。
/// </summary>
public class EffectAutoDestroy : MonoBehaviour
{
    public float TimeOut = 1.0f;
    private float mTimer = 0.0f;

    void Update()
    {
        mTimer += Time.deltaTime;
        if (mTimer >= TimeOut)
        {
            Destroy(gameObject);
        }
    }
}
