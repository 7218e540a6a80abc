using UnityEngine;

// The background music: one looping AudioSource. Each scene has its music by scene id (1000 is the
// lobby's); the garage and the girls' screen have their own.
public class SoundBackground
{
    private AudioSource m_Source;
    private string m_SoundID = string.Empty;

    public SoundBackground(GameObject vRoot, float vVolume)
    {
        m_Source = vRoot.AddComponent<AudioSource>();
        m_Source.loop = true;
        m_Source.volume = vVolume;
    }

    public void PlaySoundBackground(uint vSceneID = 1000)
    {
        Play("Background_" + vSceneID);
    }

    public void PlayUnitSoundBackground()
    {
        Play("Background_Unit");
    }

    public void PlayGrilSoundBackground()
    {
        Play("Background_Girl");
    }

    private void Play(string vSoundID)
    {
        if (m_SoundID == vSoundID && m_Source.isPlaying)
            return;
        m_SoundID = vSoundID;
        m_Source.clip = ResourcesManager.Singleton().LoadAudioObj(vSoundID);
        m_Source.Play();
    }

    public void Stop()
    {
        m_Source.Stop();
        m_SoundID = string.Empty;
    }

    public void SetVolume(float vVolume)
    {
        m_Source.volume = vVolume;
    }
}
