// Stand-in for Unity's audio, animation and particle components (no sound or drawing: they keep their state; an
// Animation plays its clip in time and calls the clip's events).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public float time;
        bool m_Playing;
        public bool isPlaying { get { return m_Playing; } }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, since no playback time passes here, where in
        /// Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { m_Playing = clip != null; time = 0f; }
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// PlayOneShot and PlayClipAtPoint do nothing here, where Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion = true;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public string currentState { get; private set; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return m_Params.TryGetValue(name, out object v) && v is int i ? i : 0; }
        /// <summary>
        /// The trigger stays set until ResetTrigger, since no state machine consumes it, unlike
        /// Unity's.
        /// </summary>
        public void SetTrigger(string name) { m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params.Remove(name); }
        /// <summary>
        /// Only records the state name, and the layer and normalizedTime are ignored here, where
        /// Unity evaluates the controller.
        /// </summary>
        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { currentState = stateName; }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    // A point of a clip at which the clip calls a method of the animated object (by its name, as SendMessage).
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        string m_Playing;
        public bool isPlaying { get { return m_Playing != null; } }
        public bool IsPlaying(string name) { return m_Playing == name; }
        public bool Play() { return Play(clip != null ? clip.name : ""); }
        public bool Play(string animation)
        {
            m_Playing = animation;
            m_Time = 0f;
            if (clip != null && clip.length > 0f && clip.name == animation && !s_Running.Contains(this)) s_Running.Add(this);
            return true;
        }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public bool Play(PlayMode mode) { return Play(); }
        /// <summary>
        /// Only sets the name, so no clip time runs and no events are sent, where in Unity
        /// CrossFade starts the animation.
        /// </summary>
        public void CrossFade(string animation) { m_Playing = animation; }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }

        // The clip (when it has a length) plays on in time: its events call their methods as the time passes them, and
        // a clip that does not loop stops at its end.
        float m_Time;
        internal static readonly List<Animation> s_Running = new List<Animation>();
        internal static void RunFrame()
        {
            foreach (Animation a in s_Running.ToArray())
            {
                if (a.m_Destroyed || a.clip == null || a.m_Playing != a.clip.name) { s_Running.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                float from = a.m_Time, to = a.m_Time + Time.deltaTime;
                bool end = to >= a.clip.length;
                foreach (AnimationEvent e in a.clip.events)
                    if (e.time >= from && (e.time < to || end) && a.m_Playing != null)
                        a.gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                a.m_Time = to;
                if (!end) continue;
                // PingPong and ClampForever stop the clip at its end here like Once, where Unity
                // plays it backwards or holds the last frame.
                if (a.clip.wrapMode == WrapMode.Loop || a.wrapMode == WrapMode.Loop) { a.m_Time = 0f; continue; }
                if (a.m_Playing == a.clip.name) a.m_Playing = null;
                s_Running.Remove(a);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public bool loop = true, playOnAwake = true;
        public float duration = 5f, startDelay, startSpeed = 5f, startSize = 1f, startLifetime = 5f, playbackSpeed = 1f;
        public Color startColor = Color.white;
        public float time;
        bool m_Playing, m_Paused;
        public bool isPlaying { get { return m_Playing; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_Playing = true; m_Paused = false;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_Playing = false; m_Paused = false;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false);
        }
        public void Pause() { m_Playing = false; m_Paused = true; }
        public void Clear() { }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            m_Paused = true; m_Playing = false;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Simulate(t, false, restart);
        }
    }
}
