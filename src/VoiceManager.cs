/*
 * A persistent singleton that loads every clip under Resources/Audio/Voices into a dictionary
 * keyed by clip name and plays them on one AudioSource. A single name plays at once. An array
 * plays as a chain: a coroutine waits out each clip's length, advances _index and calls PlayVoices
 * again. The chain ends, setting IsFinishEffect, when it runs past the last name or reaches an
 * unknown one. StopDelayCallVoices ends it early by stopping the source, setting _index to 1000
 * and stopping all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VoiceManager : MonoBehaviour
{

    public static VoiceManager Instance;
    Dictionary<string, AudioClip> _voiceDictionary;
    AudioSource _voiceSource;
    /// <summary>
    /// 标识定义，1000 未定义  0 1 2 3 4 5 
    /// </summary>
    int _index;
    /// <summary>
    /// 语音是否播放完毕的标志
    /// </summary>
    [HideInInspector]
    public bool IsFinishEffect;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            _voiceSource = GetComponent<AudioSource>();
            //Load Audios
            LoadVoice();
        }
        // This runs after the first block as well, so any later copy destroys itself while the
        // first one stays.
        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        _voiceSource.playOnAwake = false;
        _voiceSource.loop = false;
    }

    void LoadVoice()
    {
        _voiceDictionary = new Dictionary<string, AudioClip>();

        var audios = Resources.LoadAll<AudioClip>("Audio/Voices");

        foreach (var clip in audios)
        {
            // Dictionary.Add throws on a key that is already present, so each clip name in the
            // folder must be unique.
            _voiceDictionary.Add(clip.name, clip);
        }

    }

    /// <summary>
    /// 播放单个的音频
    /// </summary>
    /// <param name="voiceName"></param>
    public AudioClip PlayVoices(string voiceName)
    {
        // An unknown name returns null and leaves whatever is playing untouched.
        if (_voiceDictionary.ContainsKey(voiceName))
        {

            _voiceSource.clip = _voiceDictionary[voiceName];
            _voiceSource.Play();
            
            return _voiceSource.clip;
        }
        return null;
    }

    /// <summary>
    /// 修改当前语音是否播放
    /// </summary>
    /// <param name="state"></param>
    public void ChangeVoiceMuteState(bool state)
    {
        _voiceSource.mute = state;
    }


    /// <summary>
    /// 停止当前的音频
    /// </summary>
    public void StopVoice()
    {
        _voiceSource.Stop();
        _voiceSource.clip = null;
    }

    /// <summary>
    /// 播放多个音频
    /// </summary>
    /// <param name="voiceNames"></param>
    public void PlayVoices(string[] voiceNames)
    {
        if (voiceNames == null || voiceNames.Length <= 0)
        {
            return;
        }

        // 1000 marks a stopped chain, so the next array starts from its first name; a new instance
        // starts at 0, so the first chain needs no reset.
        if (_index == 1000)
        {
            _index = 0;
        }

        // With three names, for example, _index reaches 3 after the third clip, and the chain
        // stops.
        if (_index >= voiceNames.Length)
        {
            IsFinishEffect = true;
            StopDelayCallVoices();
            return;
        }

        // An unknown name ends the chain there, as running past its last clip does.
        if (_voiceDictionary.ContainsKey(voiceNames[_index]))
        {
            _voiceSource.clip = _voiceDictionary[voiceNames[_index]];
            _voiceSource.Play();
            IsFinishEffect = false;
            // _index is shared, so a new array passed in mid-chain is read from the current index,
            // not from its start, unless StopDelayCallVoices ran first.
            StartCoroutine(DelayCallBack1(_voiceSource.clip.length, voiceNames));
        }
        else
        {
            IsFinishEffect = true;
            StopDelayCallVoices();
        }
    }


    IEnumerator DelayCallBack1(float time, string[] voiceNames)
    {
        yield return new WaitForSeconds(time);
        _index++;
        PlayVoices(voiceNames);
    }

    /// <summary>
    /// 停止语音播报
    /// </summary>
    public void StopDelayCallVoices()
    {
        _voiceSource.Stop();
        _voiceSource.clip = null;
        _index = 1000;
        // The chain waits are the only coroutines this class starts, so this cancels any pending
        // next clip.
        StopAllCoroutines();
    }
}
