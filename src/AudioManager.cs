/*
 * Plays looping background music on one AudioSource and one-shot sounds on pooled child objects,
 * with clips loaded from Resources under Audio/. Two PlayerPrefs integers act as switches, where 0
 * (also the value when unset) means on. MusicSwitch gates the background source and AudioSwitch
 * gates Play. Play tracks live Sounds per file name in _audioCount and reuses objects from
 * _audioPool. Recycle moves a Sound from the first to the second, keyed by its object name. Awake
 * must run first, since it sets the shared instance and the music source.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理器
/// </summary>
public class AudioManager : MonoBehaviour
{
    /*
     * 声音路径
     */
    private static AudioManager instance = null;
    private string _audioPath = "Audio/";
    private string _audioSwitchKey = "audioSwitch";
    private string _musicSwitchKey = "ausicSwitch";

    public AudioSource _mSource;
    public Transform _transform;
    private AudioClip _tempAudioClip;
    private GameObject _tempAudioObject;
    private AudioSource _tempAudioSource;
    private Sound _tempSound;
    /// <summary>
    /// 根据模块记录音频
    /// </summary>
    private Dictionary<string, List<Sound>> _audioCount = new Dictionary<string, List<Sound>>();
    /// <summary>
    /// 音频池
    /// </summary>
    private Dictionary<string, List<Sound>> _audioPool = new Dictionary<string, List<Sound>>();

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    public int AudioSwitch
    {
        get
        {
            return PlayerPrefs.GetInt(_audioSwitchKey);
        }
        set
        {
            PlayerPrefs.SetInt(_audioSwitchKey, value);
        }
    }

    public int MusicSwitch
    {
        get
        {
            return PlayerPrefs.GetInt(_musicSwitchKey);
        }
        set
        {
            PlayerPrefs.SetInt(_musicSwitchKey, value);
            // Setting 0 turns music on and starts the current clip; any other value stops it.
            if (value == 0)
            {
                _mSource.Play();
            }
            else
            {
                _mSource.Stop();
            }
        }
    }


    public float Volume
    {
        set
        {
            _mSource.volume = value;
        }
    }

    private void Awake()
    {
        // A second manager destroys its own object while the first one stays as the shared
        // instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        _transform = transform;
        _mSource = _transform.GetComponent<AudioSource>();
        // Only an AudioSource added here is set to loop; one already on the object keeps its own
        // loop setting.
        if (_mSource == null)
        {
            _mSource = gameObject.AddComponent<AudioSource>();
            _mSource.loop = true;
        }
        _mSource.volume = 0.8f;
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="p_fileName"></param>
    public void PlayBG(string p_fileName)
    {
        // Compares by clip name, so asking for the clip already assigned does nothing, even if the
        // source is stopped; a new clip starts only when MusicSwitch is 0.
        if (_mSource.clip == null || p_fileName != _mSource.clip.name)
        {
            AudioClip audioClip = Resources.Load(_audioPath + p_fileName) as AudioClip;
            _mSource.clip = audioClip;
            if (MusicSwitch == 0)
            {
                _mSource.Play();
            }
        }
    }

    /// <summary>
    /// 没有声音
    /// </summary>
    public void StopBG()
    {
        _mSource.Stop();
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="p_fileName"></param>
    public void Play(string p_fileName)
    {
        Play(p_fileName, null, 1);
    }

    public void Play(string p_fileName, Transform p_emitter)
    {
        Play(p_fileName, p_emitter, 1);
    }

    public void Play(string p_fileName, float p_volume)
    {
        Play(p_fileName, null, p_volume);
    }

    public void Play(string p_fileName, Transform p_emitter, float p_volume)
    {                
        if (!_audioCount.ContainsKey(p_fileName))
        {
            _audioCount.Add(p_fileName, new List<Sound>());
        }
        // With sounds off the name is still registered in _audioCount, but nothing plays.
        if (AudioSwitch == 0)
        {
            // Caps each name at five tracked Sounds: the fifth call still just plays, and from the
            // sixth on the oldest entry is asked to recycle first.
            if (_audioCount[p_fileName].Count >= 5)
            {
                _audioCount[p_fileName][0].Recycle();
            }
            // With no pooled Sound for this name, load the clip and build a new 2D, non-looping
            // source parented to the emitter or, without one, to this manager.
            if (!_audioPool.ContainsKey(p_fileName) || _audioPool[p_fileName].Count <= 0)
            {
                _tempAudioClip = Resources.Load(_audioPath + p_fileName) as AudioClip;
                // The object is named after the clip, and Recycle keys the pool by that name, so a
                // pooled Sound is found again only when p_fileName equals the clip's name.
                _tempAudioObject = new GameObject(_tempAudioClip.name);            
                _tempAudioObject.transform.parent = (p_emitter != null ? p_emitter : _transform);
                _tempAudioObject.transform.localPosition = Vector3.zero;
                _tempAudioSource = _tempAudioObject.AddComponent<AudioSource>();
                _tempAudioSource.spatialBlend = 0;
                _tempAudioSource.maxDistance = 20; 
                _tempAudioSource.clip = _tempAudioClip;
                _tempAudioSource.volume = p_volume;          
                _tempAudioSource.loop = false;
                _tempSound = _tempAudioObject.AddComponent<Sound>();
                _tempSound.Init(_tempAudioSource);
                // The temporaries are cleared so the manager holds no reference to this clip or
                // object between calls; _tempSound stays set for the tracking step below.
                _tempAudioSource = null;
                _tempAudioObject = null;
                _tempAudioClip = null;
            }
            else
            {
                // A reused Sound keeps its first parent and volume; p_emitter and p_volume only
                // apply when a new object is built.
                _tempSound = _audioPool[p_fileName][0];
                _audioPool[p_fileName].RemoveAt(0);
                _tempSound.Play();
            }
            _audioCount[p_fileName].Add(_tempSound);
        }
    }

    /// <summary>
    /// 放入回收池
    /// </summary>
    /// <param name="p_source"></param>
    public void Recycle(Sound p_source)
    {
        if (!_audioPool.ContainsKey(p_source.name))
        {
            _audioPool.Add(p_source.name, new List<Sound>());
        }
        // Indexing _audioCount needs the Sound's name to already be a key there.
        _audioCount[p_source.name].Remove(p_source);
        _audioPool[p_source.name].Add(p_source);
    }
}
