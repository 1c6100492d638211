/*
 * Drives two camera effects through a static Instance: a timed shake and vignette intensity fades.
 * VibrateCamera arms the shake. Update then jitters the camera's viewport rect each frame while
 * the player is firing, and when the timer ends the full rect is restored. StartGame and
 * BackMainWindow run a coroutine that fades the vignette intensity to 3 or to 7.12.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraBehavior : MonoBehaviour {

    private VignetteAndChromaticAberration _vignette;
    public static CameraBehavior Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _vignette = this.GetComponent<VignetteAndChromaticAberration>();
    }
    void Update()
    {
        UpdateCameraVibration();
    }

    public Camera camera;

    float VibrationTimer = 0;
    bool IsVibrating = false;
    [Header("相机震动基准数值")]
    public float BaseVibrateAmplitude = 0.01f;
    float CurrentVibrateCoeff = 1f;

    private void UpdateCameraVibration()
    {
        if (!IsVibrating)
            return;
        // Outside the fire state the shake neither moves nor counts down, so the timer pauses and
        // the rect keeps its last offset.
        if (Player.Instance.playerState != Player.PlayerState.fire)
            return;

        float Amplitude = BaseVibrateAmplitude * CurrentVibrateCoeff;
        // Each axis is offset uniformly within ±Amplitude/2 in viewport units; a base of 0.01 with
        // coefficient 2 moves each axis within ±0.01.
        float dx = (Random.value - 0.5f) * Amplitude;
        float dy = (Random.value - 0.5f) * Amplitude;

        camera.rect = new Rect(dx, dy, 1f, 1f);

        VibrationTimer -= Time.deltaTime;
        if (VibrationTimer <= 0)
        {
            EndCameraVibration();
        }
    }

    private void EndCameraVibration()
    {
        IsVibrating = false;
        VibrationTimer = 0;
        camera.rect = new Rect(0, 0, 1f, 1f);

    }
    /// <summary>
    /// Calling this again during a shake replaces both the coefficient and the remaining time
    /// instead of adding to them.
    /// </summary>
    public void VibrateCamera(float VibrateCoeff, float VibrateSeconds)
    {
        IsVibrating = true;
        CurrentVibrateCoeff = VibrateCoeff;
        VibrationTimer = VibrateSeconds;
    }

    /////////////////////////////////////////////////////////action///////////////////////////////////////////////


    float speed = 10f;//y速度变化

    //开始行动
    public void StartGame()
    {
        StartCoroutine(slowChangeIntensity(3f));
    }

    IEnumerator slowChangeIntensity(float endV)
    {
        // The fade starts from the current intensity, so a new fade continues from wherever the
        // last one left off. Equal start and end values give a duration of 0 and no steps.
        float start =  _vignette.intensity;
        float end = endV;
        // The duration is the intensity gap over speed, either way. Going from 7.12 to 3 at speed
        // 10 takes 0.412 s.
        float movePeriod = Mathf.Abs(start - end) / speed;
        float moveTimer = 0f;

        while (moveTimer < movePeriod)
        {
            moveTimer += Time.deltaTime;
            // Clamping makes the final frame land exactly on the end value.
            moveTimer = Mathf.Min(moveTimer, movePeriod);

            _vignette.intensity = Mathf.Lerp(start, end, moveTimer / movePeriod);
            yield return null;
        }
    }

    /// <summary>
    /// 回到最初界面
    /// </summary>
    public void BackMainWindow()
    {
        StartCoroutine(slowChangeIntensity(7.12f));   
    }

}
