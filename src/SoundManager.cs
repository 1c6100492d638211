/*
 * A lazily created singleton that holds three on/off settings: background music, sound effects and
 * vibration. The settings live in static fields. InitData loads them from PlayerPrefs integer
 * keys, and each Set method flips one setting and writes it back. A stored 0 means off, and any
 * other value means on.
 */
using UnityEngine;

public class SoundManager  {

    private static SoundManager _instance;
    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// These are static, so every instance shares them. Until InitData runs, vibration reads as
    /// off, although a missing saved key later loads it as on.
    /// </summary>
    private static bool isBgMusicOpen = true;
    private static bool isSoundEffectOpen = true;
    private static bool isVibrateOpen = false;
    public bool GetBgMusicStatus
    {
        get { return isBgMusicOpen; }
    }
    public bool GetSoundEffectStatus
    {
        get { return isSoundEffectOpen; }
    }
    public bool GetVibrateStatus
    {
        get { return isVibrateOpen; }
    }

    private readonly string Key_BGMusicStatus = "Key_BGMusicStatus";
    private readonly string Key_SoundEffectStatus = "Key_SoundEffectStatus";
    private readonly string Key_VibrateStatus = "Key_VibrateStatus";

    public void InitData()
    {
        // A missing key defaults to 1, so every setting starts on for a new player.
        int isOpenBgMusic = PlayerPrefs.GetInt(Key_BGMusicStatus, 1);
        int isOpenSoundEffect = PlayerPrefs.GetInt(Key_SoundEffectStatus, 1);
        int isOpenShake = PlayerPrefs.GetInt(Key_VibrateStatus, 1);
        if (isOpenBgMusic == 0)
        {
            isBgMusicOpen = false;
        }
        else
        {
            isBgMusicOpen = true;
        }
        if (isOpenSoundEffect == 0)
        {
            isSoundEffectOpen = false;
        }
        else
        {
            isSoundEffectOpen = true;
        }
        if (isOpenShake == 0)
        {
            isVibrateOpen = false;
        }
        else
        {
            isVibrateOpen = true;
        }
    }

    /// <summary>
    /// 设置音效状态
    /// </summary>
    public void SetSoundEffectStatus()
    {
        // Each Set method toggles rather than taking a value, so every call flips the setting and
        // stores its new state.
        isSoundEffectOpen = !isSoundEffectOpen;
        int state = 1;
        if (isSoundEffectOpen)
        {
            state = 1;
        }
        else
        {
            state = 0;
        }
        PlayerPrefs.SetInt(Key_SoundEffectStatus, state);
    }

    /// <summary>
    /// Gives the same value as GetSoundEffectStatus.
    /// </summary>
    public bool GetCurVoiceState()
    {
        if (isSoundEffectOpen)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 设置背景音乐状态
    /// </summary>
    public void SetBgMusicStatus()
    {
        isBgMusicOpen = !isBgMusicOpen;
        int state = 1;
        if (isBgMusicOpen)
        {
            state = 1;
        }
        else
        {
            state = 0;
        }
        PlayerPrefs.SetInt(Key_BGMusicStatus, state);
    }

    public bool GetCurBgMusicState()
    {
        if (isBgMusicOpen)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 设置振动状态
    /// </summary>
    public void SetVibrateStatus()
    {
        // Like the other two toggles, this updates memory and PlayerPrefs together.
        isVibrateOpen = !isVibrateOpen;
        int state = 1;
        if (isVibrateOpen)
        {
            state = 1;
        }
        else
        {
            state = 0;
        }
        PlayerPrefs.SetInt(Key_VibrateStatus, state);
    }
    public bool GetCurVibrateState()
    {
        if (isVibrateOpen)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
