/*
 * Bundles an audio clip, its volume and the AudioSource that plays it, serializable by Unity when
 * held as a field.
 */
using System;
using UnityEngine;

[Serializable]
public class StructAudioEngine {
    public AudioClip Target;
    public float Volume;
    public AudioSource AudioPlayer;
}
