/*
 * Plays named sounds configured in the Inspector. Awake gives each Sound its own AudioSource on
 * this object, copying clip, volume, pitch and loop. PlaySound then finds a Sound by name, applies
 * random pitch and the caller's loop flag, starts it and fades its volume in from silence.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    public List<Sound> Sounds = new List<Sound>();

    private void Awake()
    {
        // Every later PlaySound call relies on the source created here.
        foreach (Sound _sound in Sounds)
        {
            _sound.source = gameObject.AddComponent<AudioSource>();
            _sound.source.clip = _sound.clip;
            _sound.source.volume = _sound.volume;
            _sound.source.pitch = _sound.pitch;
            _sound.source.loop = _sound.loop;

        }
    }

    public void PlaySound(string name, bool _loop)
    {
        // Find returns the first Sound with that name, or null when none matches.
        Sound _sound = Sounds.Find(sound => sound.name == name);

        if (_sound == null)
        {
            Debug.LogWarning("One or more of the sounds do not exist...");
            return;
        }

        if (_sound.randomPitch)
        {
            _sound.pitch = Random.Range(_sound.minPitch, _sound.maxPitch);
            _sound.source.pitch = _sound.pitch;
        }

        // The caller's flag overrides the loop value copied in Awake.
        _sound.source.loop = _loop;
        _sound.source.Play();


        StartCoroutine(AudioFadeIn(_sound, 0, _sound.volume, 5f));
    }

    /// <summary>
    /// Raises volume from zero toward _max over _rate seconds; with volume 0.8 and a rate of 5, t =
    /// 2.5 gives 0.4.
    /// </summary>
    IEnumerator AudioFadeIn(Sound _sound, float _min, float _max, float _rate)
    {
        _sound.source.volume = 0;

        for (float t = 0; t < _rate; t += Time.deltaTime)
        {
            _sound.source.volume = Mathf.Lerp(_min, _max, (t / _rate));
            yield return new WaitForEndOfFrame();
        }
    }
}

/// <summary>
/// Serializable so a list of sounds can be edited in the Inspector; source is filled in by
/// AudioManager.Awake.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;

    [Range(0.1f, 3f)]
    public float pitch;

    public bool randomPitch;

    public float minPitch;
    public float maxPitch;

    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
