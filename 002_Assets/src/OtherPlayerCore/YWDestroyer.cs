/*
 * Makes the GameObject destroy itself a set time after it is enabled.
 */
using UnityEngine;

/// <summary>
/// 此组件用来销毁大量的互动动画，如UI上的飘字特效，战斗中的溅血动画，受击后的缩放淡入淡出等。
/// </summary>
public class YWDestroyer : MonoBehaviour
{

    /// <summary>
    /// 需要销毁时，延迟销毁的时间
    /// </summary>
    public float m_DestroyDelay = 2;
    void Start()
    {
    }
    void Update()
    {
    }
    void OnEnable()
    {
        // This runs on every enable, not only the first.
        Invoke("DestroyMe", m_DestroyDelay);
    }
    void DestroyMe()
    {
        Destroy(gameObject);
    }
}
