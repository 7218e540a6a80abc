/*
 * Keeps one AudioSource per sound name on the shared root object. The source is created and given
 * its clip on first play and reused afterwards, so replaying a sound restarts it instead of
 * layering a second copy. Every public Play overload goes through the private one, which sets loop
 * and volume on each call. SetVolume stores the new channel volume and writes it to every cached
 * source.
 */
using System.Collections.Generic;
using UnityEngine;

// A channel of sound effects: each sound (SoundID, the clip's name) plays on its own AudioSource,
// which replaying the same sound restarts.
public class SoundEffect
{
    private GameObject m_Root;
    private float m_Volume;
    private Dictionary<string, AudioSource> m_SourceList = new Dictionary<string, AudioSource>();

    public SoundEffect(GameObject vRoot, float vVolume)
    {
        m_Root = vRoot;
        m_Volume = vVolume;
    }

    // vVolume < 0 plays at the channel's volume, otherwise at that share of it.
    public AudioSource Play(string vSoundID, float vVolume = -1f)
    {
        return Play(vSoundID, false, vVolume);
    }

    public AudioSource Play(string vSoundID, float vVolume, float vPitch)
    {
        AudioSource tSource = Play(vSoundID, false, vVolume);
        tSource.pitch = vPitch;
        return tSource;
    }

    public AudioSource Play(string vSoundID, bool vLoop)
    {
        return Play(vSoundID, vLoop, -1f);
    }

    private AudioSource Play(string vSoundID, bool vLoop, float vVolume)
    {
        AudioSource tSource;
        // A cached source that Unity has destroyed compares equal to null, so it is rebuilt and
        // replaces the stale entry.
        if (!m_SourceList.TryGetValue(vSoundID, out tSource) || tSource == null)
        {
            tSource = m_Root.AddComponent<AudioSource>();
            tSource.clip = ResourcesManager.Singleton().LoadAudioObj(vSoundID);
            m_SourceList[vSoundID] = tSource;
        }
        tSource.loop = vLoop;
        // For example, a channel volume of 0.8 with vVolume 0.5 gives 0.4, and with -1 gives 0.8.
        tSource.volume = vVolume < 0 ? m_Volume : vVolume * m_Volume;
        tSource.Play();
        return tSource;
    }

    public void Stop(AudioSource vSource)
    {
        vSource.Stop();
    }

    public void StopAll()
    {
        foreach (AudioSource tSource in m_SourceList.Values)
        {
            if (tSource != null)
                tSource.Stop();
        }
    }

    public float GetVolume()
    {
        return m_Volume;
    }

    public void SetVolume(float vVolume)
    {
        m_Volume = vVolume;
        foreach (AudioSource tSource in m_SourceList.Values)
        {
            if (tSource != null)
                tSource.volume = vVolume;
        }
    }
}
