/*
 * Plays one-shot sound effects and background music from clips assigned in the Inspector, through
 * a static Instance. Awake collects the object's AudioSources into a pool. PlaySoundByType maps a
 * SoundType to its clip and volume and passes them to PlaySound, which uses the first idle source
 * or adds a new one. refresh runs on enable: it reads SoundManager to set the effects switch and
 * to show or hide the background music object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//音效bank文件
[Serializable]
public class AudioClipStruct
{
    public AudioClip clip;
    /// <summary>
    /// Limits the Inspector slider to the range 0 to 1.
    /// </summary>
    [Range(0, 1)]
    public float volume;
}

public class SoundSys : MonoBehaviour
{
    public static SoundSys Instance;

    [Header("死亡音效")]
    public AudioClipStruct dieClip;
    [Header("发射子弹")]
    public AudioClipStruct shootClip;
    [Header("击中病毒")]
    public AudioClipStruct hitClip;
    [Header("分裂/消灭")]
    public AudioClipStruct brokenClip;
    [Header("金币")]
    public AudioClipStruct coinClip;
    [Header("吃到buff")]
    public AudioClipStruct eatBuff;
    [Header("飞机爆炸")]
    public AudioClipStruct aircraftBroken;
    [Header("升级音效")]
    public AudioClipStruct levelUp;

    [Header("背景音乐AudioSource")]
    public AudioSource _bgAudioSource;
    [Header("背景音乐")]
    public AudioClipStruct mainbgm;
    public AudioClipStruct playbgm;

    public GameObject _BG;//背景音乐

    private Dictionary<SoundType, AudioSource> dic;
    private List<AudioSource> listAudioSource;//用于防止自然中断的source

    private static AudioListener mListener;

    /// <summary>
    /// Cached by refresh, so toggling the setting in SoundManager only takes effect here after
    /// refresh runs again.
    /// </summary>
    private bool isOppenState = true;//整体开关

    private void Awake()
    {
        Instance = this;
        // The pool is filled in Awake, so it exists before OnEnable or any play call.
        InitData();
    }

   

    void OnEnable()
    {
        // If this runs before SoundManager.InitData, refresh sees the static defaults, with
        // effects and music on.
        refresh();
    }



    public void refresh()
    {
        isOppenState = SoundManager.Instance.GetCurVoiceState();
        _BG.SetActive(SoundManager.Instance.GetCurBgMusicState());
    }


    public void PlaySoundByType(SoundType type, float volume = 1f, float pitch = 1f)
    {

        if (!isOppenState)
        {
            return;
        }

        AudioClip audioClip = null;

        switch (type)
        {
            case SoundType.die:
                audioClip = dieClip.clip;
                // For known types the caller's volume is replaced by the clip's configured volume;
                // only pitch passes through. An unmatched type leaves the clip null and keeps the
                // caller's volume.
                volume = dieClip.volume;
                break;
            case SoundType.fire:
                audioClip = shootClip.clip;
                volume = shootClip.volume;
                break;
            case SoundType.hit:
                audioClip = hitClip.clip;
                volume = hitClip.volume;
                break;
            case SoundType.broken:
                audioClip = brokenClip.clip;
                volume = brokenClip.volume;
                break;
            case SoundType.eatCoin:
                audioClip = coinClip.clip;
                volume = coinClip.volume;
                break;
            case SoundType.eatBuff:
                audioClip = eatBuff.clip;
                volume = eatBuff.volume;
                break;
            case SoundType.aircraftBroken:
                audioClip = aircraftBroken.clip;
                volume = aircraftBroken.volume;
                break;
            case SoundType.levelUp:
                audioClip = levelUp.clip;
                volume = levelUp.volume;
                break;
            default:
                break;
        }
        PlaySound(audioClip, volume, pitch);
    }



    /// <summary>
    /// 提前将所有AudioSource添加进来，防止自然中断
    /// </summary>
    private void InitData()
    {
        if (listAudioSource == null)
        {
            listAudioSource = new List<AudioSource>();
        }

        AudioSource[] audioSources =gameObject.GetComponents<AudioSource>();
        for(int i=0;i< audioSources.Length; i++)
        {
            listAudioSource.Add(audioSources[i]);
        }
    }

    public void PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
    {
        if (!isOppenState)
        {
            return;
        }
         bool isFind = false;
         for(int i=0;i< listAudioSource.Count; i++)
        {
            if (!listAudioSource[i].isPlaying)
            {
                isFind = true;
                listAudioSource[i].PlayOneShot(clip);
                listAudioSource[i].pitch = pitch;
                listAudioSource[i].volume = volume;
                break;
            }
        }
        if (!isFind)
        {
            // The pool grows by one source whenever none is idle, and added sources stay on the
            // object for later reuse.
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            listAudioSource.Add(audioSource);
            audioSource.PlayOneShot(clip);
            audioSource.pitch = pitch;
            audioSource.volume = volume;

        }

    }

    public void PlayBGMusic(BgMusicType type, float volume = 1f, float pitch = 1f)
    {        
        AudioClip audioClip = null;
        switch (type)
        {
            case BgMusicType.main:
                audioClip = mainbgm.clip;
                volume = mainbgm.volume;
                break;
            case BgMusicType.play:
                audioClip = playbgm.clip;
                volume = playbgm.volume;
                break;
            default:
                break;
        }

        // Background music ignores the effects switch. Assigning a clip and calling Play restarts
        // it from the beginning.
        _bgAudioSource.clip = audioClip;
        _bgAudioSource.volume = volume;
        _bgAudioSource.pitch = pitch;
        _bgAudioSource.Play();
    }

   

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
        }
    }
}
