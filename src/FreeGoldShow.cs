/*
 * Accrues idle "daily earnings" gold from the time since the last collection, which is saved as a
 * date string in PlayerPrefs, and lets the player collect it at single value or at triple value
 * after a successful ad. OnEnable rebuilds the counters from that timestamp and starts a
 * self-restarting coroutine that adds one earning unit every countTime seconds until the
 * 86400-second daily cap is reached. Update redraws the amount, the bar and the remaining time
 * each frame. Collecting plays the coin animation, pays out, stamps the current time and zeroes
 * both counters.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FreeGoldShow : MonoBehaviour
{
    [Header("未收金币进度")]
    public Image _fillImage;

    [Header("圈圈")]
    public Image _circleFillImage;

    [Header("当前金币数量")]
    public Text _curGoldNumText;

    [Header("倒计时")]
    public Text _totalTimeText;

    public GameObject getGoldTipGo;
    public Text goldTipText;

    [Header("金币动画生成点")]
    public Transform coinPos;

    [Header("金币预置")]
    public GameObject jewelPre;

    /// <summary>
    /// PlayerPrefs key holding the time of the last collection, written with DateTime.ToString and
    /// read back with DateTime.Parse.
    /// </summary>
    private static readonly string Key_GoldEaringDayValue = "Key_GoldEaringDayValue";
    /// <summary>
    /// Set to 86400 seconds in OnEnable; it caps _dayCurTime and is the denominator for the bar and
    /// the remaining-time text.
    /// </summary>
    private int _dayTotalTime; //一天总时间
    /// <summary>
    /// Seconds of accrued time, from 0 to _dayTotalTime.
    /// </summary>
    private int _dayCurTime; //当前时间
    private int _curGoldNum; //当前金币
    [Header("倒计时长")]
    public int countTime = 10; //倒计时

    private void OnEnable()
    {
        getGoldTipGo.SetActive(false);
        _dayTotalTime = 86400;
        EveryDayGoldState();
        StartCoroutine(CountDownCircleTime());
        // The handler is registered here and removed in OnDisable, so the triple-reward callback
        // only reaches this panel while it is enabled.
        AdControl.Instance.eventDic.RegistEvent(EventCode.DateGoldEarning, AndroidCallBack);
    }

    private void OnDisable()
    {
        AdControl.Instance.eventDic.RemoveEvent(EventCode.DateGoldEarning, AndroidCallBack);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _curGoldNumText.text = Common.NumberConversion(_curGoldNum);
        // Day progress as a fraction; for example, 43200 of 86400 seconds gives a half-filled bar.
        _fillImage.fillAmount = (float) _dayCurTime / _dayTotalTime;
        _totalTimeText.text = TotalTimeTextShow();
    }

    private string TotalTimeTextShow()
    {
        string showTime = "24:00";
        string hour = "24";
        string minute = "00";

        // Remaining time is split into whole hours and minutes, dropping seconds. For example,
        // with _dayCurTime 3725 the remaining 82675 seconds give 22 hours, with 3475 seconds left
        // over, which gives 57 minutes, shown as "22:57".
        int t_hour = (_dayTotalTime - _dayCurTime) / 3600;
        int t_minute = ((_dayTotalTime - _dayCurTime) % 3600) / 60;
        // Single-digit values get a leading zero so the text always shows two digits per field.
        if (t_hour >= 10)
        {
            hour = t_hour.ToString();
        }
        else
        {
            hour = "0" + t_hour;
        }

        if (t_minute >= 10)
        {
            minute = t_minute.ToString();
        }
        else
        {
            minute = "0" + t_minute;
        }

        showTime = hour + ":" + minute;
        return showTime;
    }


    //倒计时进度条
    IEnumerator CountDownCircleTime()
    {
        float curTime = 0;
        // Fills the circle from 0 to 1 over countTime seconds, advancing by each frame's
        // deltaTime.
        while (curTime <= countTime)
        {
            _circleFillImage.fillAmount = curTime / countTime;
            curTime += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        // Once the cap is reached, the circle keeps cycling but no more gold or time is added.
        if (_dayCurTime < _dayTotalTime)
        {
            _curGoldNum += PlayerDataMgr.Instance.GoldValueAddNum(2);
            // Advances by countTime seconds per cycle, clamped to the daily total, so with the
            // default 10 the counter moves 0, 10, 20 and so on.
            _dayCurTime = Mathf.Min(_dayCurTime + countTime, _dayTotalTime);
            Debug.LogError("_dayCurTime == " + _dayCurTime);
        }

        Debug.LogError("_dayCurTime == " + _dayCurTime + "_dayTotalTime == " + _dayTotalTime);
        // Restarts itself so the cycle repeats for as long as the object is active; Unity stops
        // the coroutine on disable, and OnEnable starts a new one.
        StartCoroutine(CountDownCircleTime());
    }

    /// <summary>
    ///     每日金币收益状态
    /// </summary>
    private void EveryDayGoldState()
    {
        // When no timestamp is saved, the default is now, so a first run starts from zero elapsed
        // time.
        DateTime lastTime = DateTime.Parse(PlayerPrefs.GetString(Key_GoldEaringDayValue, DateTime.Now.ToString()));
        // Saves the first-run timestamp so later sessions measure from it.
        if (PlayerPrefs.GetString(Key_GoldEaringDayValue) == string.Empty)
        {
            PlayerPrefs.SetString(Key_GoldEaringDayValue, DateTime.Now.ToString());
        }

        var chazhi = DateTime.Now - lastTime;
        // A negative difference, meaning the saved time is later than now, resets both counters
        // and returns before gold is computed.
        if (chazhi < TimeSpan.Zero)
        {
            _curGoldNum = 0;
            _dayCurTime = 0;
            Debug.LogError("时间差值为负.........");
            return;
        }
        else
        {
            // One or more full days elapsed fills the whole day; otherwise only the hours, minutes
            // and seconds of the difference count.
            if (chazhi.Days >= 1)
            {
                _dayCurTime = _dayTotalTime;
            }
            else
            {
                _dayCurTime = chazhi.Hours * 3600 + chazhi.Minutes * 60 + chazhi.Seconds;
            }
        }

        // Integer division gives one earning unit per full ten seconds. For example, 3605 seconds
        // gives 360 units times GoldValueAddNum(2).
        _curGoldNum = _dayCurTime / 10 * PlayerDataMgr.Instance.GoldValueAddNum(2);
    }

    /// <summary>
    ///     每日金币领取
    /// </summary>
    public void Btn_OnFreeGoldGetClick()
    {
        // Nothing happens when there is nothing to collect.
        if (_curGoldNum <= 0)
        {
            return;
        }

        // When HideAD returns true, the gold is collected at single value right away instead of
        // opening the choice tip.
        if (AndroidUtil.Instance.HideAD())
        {
            StartCoroutine(GetGold(1));
            return;
        }

        getGoldTipGo.SetActive(true);
        goldTipText.text = "日常收益可领取" + Common.NumberConversion(_curGoldNum);
    }

    public void Btn_OnOnceGetGoldClick()
    {
        StartCoroutine(GetGold(1));
    }

    public void BtnOnThreeGetGoldClick()
    {
        AdControl.Instance.ShowAd(AdLocation.DateGoldEarning, null);
    }


    /// <summary>
    /// Ad callback: only a successful ad pays out, at three times the accrued gold.
    /// </summary>
    void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }

        StartCoroutine(GetGold(3));
    }


    /// <summary>
    /// The payout happens after the coin animation finishes. The new timestamp is saved before the
    /// counters are zeroed, so the next EveryDayGoldState measures elapsed time from this
    /// collection.
    /// </summary>
    IEnumerator GetGold(int mul)
    {
        getGoldTipGo.SetActive(false);
        yield return StartCoroutine(CreateJewelAnimator());
        GoldMgr.Instance.AddGold(_curGoldNum * mul);
        PlayerPrefs.SetString(Key_GoldEaringDayValue, DateTime.Now.ToString());
        _curGoldNum = 0;
        _dayCurTime = 0;
        MainWindow.Instance.Refresh();
    }


    IEnumerator CreateJewelAnimator()
    {
        // Waits one frame, then spawns six coins 0.1 seconds apart, taking about 0.6 seconds in
        // all.
        yield return null;
        for (int i = 0; i < 6; i++)
        {
            GameObject go = Instantiate(jewelPre, coinPos);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
