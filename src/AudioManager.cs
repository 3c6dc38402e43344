/*
 * Loads every audio clip under two Resources folders into name-keyed dictionaries once, in Awake,
 * and then plays them by name. Each effect name gets its own AudioSource on this object, made on
 * its first play and reused after that, so StopEffect can stop one effect without touching the
 * others. All background music shares one looping source, so a new track replaces the current one.
 * Names that were never loaded are ignored silently, and the object is kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效与背景音乐管理，跨场景保留；音效在 Resources/Audio/Effects，背景音乐在 Resources/Audio/BGM，按名字播放
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    Dictionary<string, AudioClip> _effectDictionary;
    Dictionary<string, AudioClip> _bgmDictionary;
    /// <summary>
    /// 每个音效一个音源，StopEffect 可以单独停止它
    /// </summary>
    Dictionary<string, AudioSource> _effectSources = new Dictionary<string, AudioSource>();
    AudioSource _bgmSource;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _effectDictionary = LoadClips("Audio/Effects");
        _bgmDictionary = LoadClips("Audio/BGM");
        _bgmSource = gameObject.AddComponent<AudioSource>();
        _bgmSource.loop = true;
    }

    Dictionary<string, AudioClip> LoadClips(string path)
    {
        Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        foreach (var clip in Resources.LoadAll<AudioClip>(path))
        {
            // A later clip with the same name replaces an earlier one in the dictionary.
            clips[clip.name] = clip;
        }
        return clips;
    }

    public void PlayEffect(string effectName, bool loop = false)
    {
        if (!_effectDictionary.ContainsKey(effectName))
        {
            return;
        }
        AudioSource source;
        if (!_effectSources.TryGetValue(effectName, out source))
        {
            // Playing an effect again restarts its single source, so one effect does not overlap
            // itself.
            source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            _effectSources.Add(effectName, source);
        }
        source.clip = _effectDictionary[effectName];
        source.loop = loop;
        source.Play();
    }

    public void StopEffect(string effectName)
    {
        AudioSource source;
        if (_effectSources.TryGetValue(effectName, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// 背景音乐同时只有一首，循环播放
    /// </summary>
    public void PlayBGM(string bgmName)
    {
        if (!_bgmDictionary.ContainsKey(bgmName))
        {
            return;
        }
        _bgmSource.clip = _bgmDictionary[bgmName];
        _bgmSource.Play();
    }
}
