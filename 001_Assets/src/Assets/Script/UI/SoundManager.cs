using UnityEngine;

// The game's sound: the background music, the sound effects and the girls' voices, each a channel of
// AudioSources on one object. Their volumes start from the saved settings; the settings screens set them.
public class SoundManager
{
    private static SoundManager m_Interface;

    public SoundBackground m_SoundBackground;
    public SoundEffect m_SoundEffect;
    public SoundEffect m_SoundGirls;

    private GameObject m_Root;

    public static SoundManager Singleton()
    {
        // a new scene (the tests build one each) takes the old sound object with it
        if (m_Interface == null || m_Interface.m_Root == null)
            m_Interface = new SoundManager();
        return m_Interface;
    }

    private SoundManager()
    {
        m_Root = new GameObject("SoundManager");
        float tTotal = GlobalValueManager.GetTotalVolume();
        m_SoundBackground = new SoundBackground(m_Root, tTotal * GlobalValueManager.GetBackgroundVolume());
        m_SoundEffect = new SoundEffect(m_Root, tTotal * GlobalValueManager.GetEffectVolume());
        m_SoundGirls = new SoundEffect(m_Root, GlobalValueManager.GetValue<int>(GlobalValueManager.CONFIGURE_VOICE_ENABLE, 1) * tTotal);
    }

    public void StopAll()
    {
        m_SoundBackground.Stop();
        m_SoundEffect.StopAll();
        m_SoundGirls.StopAll();
    }

    // Stops everything when the sound object is still there (a scene change may have taken it).
    public void StopAllSafety()
    {
        if (m_Root == null)
            return;
        StopAll();
    }
}
