/*
 * Offers a timed revive after losing. On enable it subscribes to the Revive ad event, resets the
 * labels, bar, countdown ring and revive button, then drains the ring over _CDTimes seconds. A
 * successful Revive callback revives through GameMgr and closes the window. Timing out or skipping
 * plays the explosion and, a second later, opens the Result window and resets the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReviveWindow : MonoBehaviour {


    [Header("关卡数值 1")]
    public Text _levelText_1;
    [Header("关卡数值 2")]
    public Text _levelText_2;
    [Header("关卡数值 3")]
    public Text _levelText_3;
    public Image fillImage;
    public Text fillText;

    [Header("复活圈圈")]
    public Image _reviveOOImage;
    [Header("复活按钮")]
    public GameObject _btnReviveGo;

    public float _CDTimes = 3;
    // Use this for initialization
    private void OnEnable()
    {
        // Removed again in OnDisable, so the callback is live only while this window is shown.
        AdControl.Instance.eventDic.RegistEvent(EventCode.Revive, AndroidCallBack);
        Refresh();
        StartCoroutine(CountDownTime());
    }
    private void OnDisable()
    {
        AdControl.Instance.eventDic.RemoveEvent(EventCode.Revive, AndroidCallBack);
    }
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 重置
    /// </summary>
    private void Refresh()
    {
        //刷新关卡
        int level = SceneControl.Instance.CurLevel;
        _levelText_1.text = (level - 1).ToString();
        _levelText_2.text = (level).ToString();
        _levelText_3.text = (level + 1).ToString();

        float _barPercent = VirusSpawner.Instance.BarPercent();
        fillImage.fillAmount = _barPercent;
        // Truncates, unlike the play HUD: 0.429 shows as 42%.
        fillText.text = ((int)(_barPercent * 100)) + "%";

        _reviveOOImage.fillAmount = 1;//复活倒计时圆圈重置                   
        // Re-showing the button re-arms ExplosionAndResult, which returns early while it is
        // hidden.
        _btnReviveGo.SetActive(true);
    }

    /// <summary>
    /// 复活圈圈倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator CountDownTime()
    {
        float _curTimes = _CDTimes;
        while (_curTimes >= 0)
        {
            _curTimes -= Time.deltaTime;
            // With the default 3, the ring reads 0.5 after 1.5 s.
            _reviveOOImage.fillAmount = _curTimes / _CDTimes;
            yield return null;
        }
        // Also runs after a skip; ExplosionAndResult then does nothing a second time.
        ExplosionAndResult();
    }
    /// <summary>
    /// 按了复活按钮
    /// </summary>
    public void Btn_OnReviveClick()
    {
        AdControl.Instance.ShowAd(AdLocation.Revive, null);
        if (AndroidUtil.Instance.HideAD())
        {
            // Builds the callback string from the Revive event code and 1 and hands it to
            // AdControl directly.
            AdControl.Instance.AndroidCallBack((int)EventCode.Revive + ",1");
        }
    }
    /// <summary>
    /// 按了跳过复活按钮
    /// </summary>
    public void Btn_OnReturnClick()
    {
        Debug.LogError("跳过...........");
        ExplosionAndResult();
    }
    /// <summary>
    /// 爆炸和跳转到结算
    /// </summary>
    private void ExplosionAndResult()
    {
        // The hidden revive button marks that the explosion already ran.
        if (!_btnReviveGo.activeSelf)
        {
            return;
        }
        _reviveOOImage.fillAmount = 1;
        _btnReviveGo.SetActive(false);

        Player.Instance.PlayExplosionEffect();

        StartCoroutine(SkipResultDlg());
    }
    /// <summary>
    /// 跳转到结算界面
    /// </summary>
    private IEnumerator SkipResultDlg()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
        UIMgr.Instance.ChangeWindow(UIWindowID.Result);
        Player.Instance.ClearScreen();
        Player.Instance.InitData();
    }


    private void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }

        GameMgr.Instance.ReVive();

        // Deactivating stops this object's coroutines, so the countdown never reaches
        // ExplosionAndResult after a revive.
        gameObject.SetActive(false);
    }
}
