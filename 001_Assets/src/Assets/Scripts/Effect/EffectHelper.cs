/*
 * Activates an effect object and restarts every particle system beneath it, inactive children
 * included. It also reports the longest particle duration among them.
 */
using UnityEngine;

/// <summary>
/// 界面特效：显示并从头播放节点下的全部粒子，取得播放时长。
/// </summary>
public static class EffectHelper
{
    public static void play(GameObject Effect)
    {
        Effect.SetActive(true);
        ParticleSystem[] tParticles = Effect.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < tParticles.Length; ++i)
        {
            tParticles[i].Play();
        }
    }

    //最长的粒子时长
    public static float getDuration(GameObject Effect)
    {
        // Starts at 0, so an effect with no particle systems returns 0 seconds.
        float tDuration = 0.0f;
        ParticleSystem[] tParticles = Effect.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < tParticles.Length; ++i)
        {
            tDuration = Mathf.Max(tDuration, tParticles[i].duration);
        }
        return tDuration;
    }
}
