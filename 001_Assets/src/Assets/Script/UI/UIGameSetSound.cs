/*
 * Ties three volume sliders (master, background and effects) to stored settings and applies the
 * combined levels to the sound manager. Start loads each slider from GlobalValueManager, falling
 * back to 1, 0.5 and 1. Each change handler clamps its slider into 0–1, stores it and calls
 * HandleSoundVolumeChange. That method rereads all three stored values, so every channel picks up
 * the latest master level whichever slider moved.
 */
using UnityEngine;
using zenvodor.app.scene;

public class UIGameSetSound : MonoBehaviour
{
    public UISlider m_TotalSoundSlider;
    public UISlider m_SoundSlider;
    public UISlider m_SoundEffectSlider;

    // Use this for initialization
    void Start()
    {
        m_TotalSoundSlider.value = GlobalValueManager.GetValue<float>("CONFIGURE_SOUND_TOTAL", 1.0f);
        m_SoundSlider.value = GlobalValueManager.GetValue<float>("CONFIGURE_SOUND", 0.5f);
        m_SoundEffectSlider.value = GlobalValueManager.GetValue<float>("CONFIGURE_SOUND_EFFECT", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTotalSoundChange()
    {
        LogManager.Log("total sound change:" + m_TotalSoundSlider.value);
        // Clamping keeps the stored value inside 0–1 even if the slider reports a value outside
        // that range, so the products in HandleSoundVolumeChange stay in range too.
        float vTotalValue = Mathf.Clamp(m_TotalSoundSlider.value, 0.0f, 1.0f);
        GlobalValueManager.SetValue<float>("CONFIGURE_SOUND_TOTAL", vTotalValue);
        HandleSoundVolumeChange();
    }

    public void OnSoundChange()
    {
        LogManager.Log("sound change:" + m_SoundSlider.value);
        float vTotalValue = Mathf.Clamp(m_SoundSlider.value, 0.0f, 1.0f);
        GlobalValueManager.SetValue<float>("CONFIGURE_SOUND", vTotalValue);
        HandleSoundVolumeChange();
    }

    public void OnSoundEffectChange()
    {
        LogManager.Log("sound eff sound change:" + m_SoundEffectSlider.value);
        float vTotalValue = Mathf.Clamp(m_SoundEffectSlider.value, 0.0f, 1.0f);
        GlobalValueManager.SetValue<float>("CONFIGURE_SOUND_EFFECT", vTotalValue);
        HandleSoundVolumeChange();
    }

    public void OnDefaultSet()
    {
        m_TotalSoundSlider.value = 1 ;
        m_SoundSlider.value = 0.5f;
        m_SoundEffectSlider.value = 1.0f;
        // The stored values are read back from the sliders after they are reset, so the panel and
        // the stored settings hold the same defaults.
        GlobalValueManager.SetValue<float>("CONFIGURE_SOUND_TOTAL",m_TotalSoundSlider.value);
        GlobalValueManager.SetValue<float>("CONFIGURE_SOUND",m_SoundSlider.value);
        GlobalValueManager.SetValue<float>("CONFIGURE_SOUND_EFFECT",m_SoundEffectSlider.value);
        HandleSoundVolumeChange();
    }

    public void HandleSoundVolumeChange()
    {
        var mVolumeTotal = GlobalValueManager.GetValue<float>("CONFIGURE_SOUND_TOTAL", 1.0f);
        var mVolumeBG = GlobalValueManager.GetValue<float>("CONFIGURE_SOUND", 0.5f);
        var mVolumeEffect = GlobalValueManager.GetValue<float>("CONFIGURE_SOUND_EFFECT", 1.0f);
        // Each channel gets master times its own level; for example, master 0.8 with background
        // 0.5 gives 0.4. The effect and voice channels share the effect level.
        SoundManager.Singleton().m_SoundBackground.SetVolume(mVolumeTotal * mVolumeBG);
        SoundManager.Singleton().m_SoundEffect.SetVolume(mVolumeTotal * mVolumeEffect);
        SoundManager.Singleton().m_SoundGirls.SetVolume(mVolumeTotal * mVolumeEffect);
    }
}
