using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player for sound effects
/// </summary>
public class SoundEffectOrchestrator : MonoBehaviour
{
    /// <summary>
    /// Static so PlaySound can be called from any script without a reference.
    /// </summary>
    private static SoundEffectOrchestrator _instance;
    [SerializeField]
    private int _voiceCount;
    [SerializeField]
    private string[] _pathsToLoad;
    //Sound effect players
    private List<AudioSource> _voices;
    private Dictionary<string, AudioClip> _effects;

    public static void PlaySound(string name, float pitch = 1)
    {
        // Throws if called before Start has assigned the instance.
        _instance.PlaySoundEffect(name, pitch);
    }

    private void Start()
    {
        //Setup for singleton pattern
        if (_instance != null)
        {
            // A second orchestrator in the scene stops with an error rather than replacing the
            // first.
            throw new System.Exception("Only one sound effect player can be attached to a scene");
        }
        _instance = this;

        //load all audio clips from the given paths and store them by filename
        _effects = new Dictionary<string, AudioClip>();
        foreach (string path in _pathsToLoad)
        {
            LoadEffects(path);
        }

        //create new audio sources in game, one for each voice specified
        _voices = new List<AudioSource>();
        // Each voice is an AudioSource on this object, so up to _voiceCount sounds can overlap.
        for (int i = 0; i < _voiceCount; i++)
        {
            _voices.Add(gameObject.AddComponent<AudioSource>());
        }

    }

    /// <summary>
    /// load all sounds effects in a given path into the Dictionary
    /// in the format "filename > sounddata"
    /// </summary>
    /// <param name="path">folder path containing sound effects</param>
    private void LoadEffects(string path)
    {
        //get all clips
        AudioClip[] clipsToLoad = Resources.LoadAll<AudioClip>(path);
        //store each clip and its respective filename
        foreach (AudioClip clip in clipsToLoad)
        {
            // Clip names are keys, so two clips with the same name across folders throw on Add.
            _effects.Add(clip.name, clip);
        }
    }

    /// <summary>
    /// Playback a sound effect by filename and at a given pitch
    /// Quietly fails if the clip is not found in the Dictionary
    /// </summary>
    /// <param name="name">filename</param>
    /// <param name="pitch">pitch</param>
    private void PlaySoundEffect(string name, float pitch)
    {
        // An unknown name is ignored without error.
        if (_effects.ContainsKey(name))
        {
            AudioSource player = GetFirstAvailableVoice();
            // When every voice is busy the request is dropped, not queued.
            if (player != null)
            {
                player.pitch = pitch;
                player.clip = _effects[name];
                player.Play();
            }
        }
    }

    /// <summary>
    /// returns first "voice" (an AudioSource) if it exists, or null if all voices are busy
    /// </summary>
    /// <returns>an audio source or null, continue program execution if null</returns>
    private AudioSource GetFirstAvailableVoice()
    {
        AudioSource result = null;
        // The loop stops at the first idle voice, so lower indexes are always preferred.
        for (int i = 0; i < _voices.Count && result == null; i++)
        {
            if (_voices[i].isPlaying == false)
            {
                result = _voices[i];
            }
        }
        return result;
    }
}
