using UnityEngine;
using UnityEngine.Audio;
using System;

/// <summary>
/// Serializable so sounds can be edited in the Inspector. Range limits the sliders to 0–1, and
/// source is hidden there.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f,1f)] //variable fija entre dos numeros
    public float volume;
    [Range(0f,1f)] //variable fija entre dos numeros
    public float pitch;

    public bool loop;
    public bool mute;
    [HideInInspector]
    public AudioSource source;
}
