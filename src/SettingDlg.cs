/*
 * Settings panel that mirrors SoundManager's vibrate and voice states on two SwitchUI toggles and
 * flips those states when the toggles are clicked.
 */
using UnityEngine;

public class SettingDlg : MonoBehaviour
{
    public SwitchUI vibrateSwitch;
    public SwitchUI voiceSwitch;

    /// <summary> Use this for initialization </summary>
    void Start()
    {

    }

    /// <summary> Update is called once per frame </summary>
    void Update()
    {

    }

    void OnEnable()
    {
        // Refreshing on every enable keeps the switches in step with changes made while the panel
        // was hidden.
        Refresh();
    }

    void Refresh()
    {
        bool isVibrateOpen = SoundManager.Instance.GetCurVibrateState() ? true : false;
        vibrateSwitch.InitData(isVibrateOpen);
        bool isVoiceOpen = SoundManager.Instance.GetCurVoiceState() ? true : false;
        voiceSwitch.InitData(isVoiceOpen);
    }

    public void OnVibrateSwitchClick()
    {
        vibrateSwitch.OnHandleClick(() =>
        {
            SoundManager.Instance.SetVibrateStatus();
        });
    }

    public void OnVoiceSwitchClick()
    {
        voiceSwitch.OnHandleClick(() =>
        {
            // The one voice switch toggles background music and sound effects together, then
            // refreshes SoundSys.
            SoundManager.Instance.SetBgMusicStatus();
            SoundManager.Instance.SetSoundEffectStatus();
            SoundSys.Instance.refresh();
        });
    }

    public void Btn_OnExitClick()
    {
        gameObject.SetActive(false);
    }
}
