/*
 * Serializable, inspector-edited description of one clip with volume and pitch, their variances,
 * looping and a mixer group output.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume = 0.75f;

    [Range(0f, 1f)]
    public float volumeVariance = 0.1f;

    [Range(0.1f, 3f)]
    public float pitch = 1f;

    [Range(0f, 1f)]
    public float pitchVariance = 0.1f;

    public bool loop = false;

    public AudioMixerGroup mixerGroup;

    /// <summary>
    /// Hidden from the inspector and left for code to assign at runtime.
    /// </summary>
    [HideInInspector]
    public AudioSource source;
}
