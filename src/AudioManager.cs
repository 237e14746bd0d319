/*
 * Keeps a single persistent AudioManager that gives each configured Sound its own AudioSource and
 * plays or stops sounds by name. Awake creates the sources, and Play and StopPlaying look up a
 * Sound by name, logging a warning when no name matches.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour {
    public static AudioManager instance;

    public Sound[] sounds;

    void Awake() {
        if (instance != null)
        { Destroy(this.gameObject); }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        foreach (Sound sound in sounds) {
            sound.source = this.gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.loop = sound.loop;
        }
    }

    public void Play(string sound) {
        // Array.Find returns the first Sound whose name matches, so any later entries with the
        // same name are never played.
        Sound s = System.Array.Find(sounds, item => item.name == sound);
        if (s == null) {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        // The variance is split around a factor of 1: with volume 0.5 and volumeVariance 0.2, the
        // factor lies in 0.9..1.1, giving a volume of 0.45..0.55.
        s.source.volume = s.volume * (1f + Random.Range(-s.volumeVariance / 2, s.volumeVariance / 2));
        s.source.pitch = s.pitch * (1f + Random.Range(-s.pitchVariance / 2, s.pitchVariance / 2));
        s.source.Play();

    }

    public void StopPlaying(string sound)
    {
        Sound s = System.Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        s.source.volume = s.volume * (1f + Random.Range(-s.volumeVariance / 2, s.volumeVariance / 2));
        s.source.pitch = s.pitch * (1f + Random.Range(-s.pitchVariance / 2, s.pitchVariance / 2));
        s.source.Stop();
    }
}
