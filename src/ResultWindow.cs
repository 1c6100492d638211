/*
 * Drives the end-of-level result screen: on each enable it toggles the ad panel, counts openings
 * to show an ad every third time, and fills the level, clearance and coin texts. Two PlayerPrefs
 * counters persist across sessions: result-window openings, and a lucky-award count that grows by
 * one per enable when coins were earned. Once that count reaches totalTimes, the triple-reward
 * button gives way to the lucky-award button. The triple reward completes in AndroidCallBack, and
 * every reward path ends by returning to the main window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWindow : MonoBehaviour
{

    private readonly static string Key_ResultWindowTimes = "Key_ResultWindowTimes";
    [Header("金币")]
    public Text _jewelText;
    [Header("关卡数值 1")]
    public Text _levelText_1;
    [Header("关卡数值 2")]
    public Text _levelText_2;
    [Header("关卡数值 3")]
    public Text _levelText_3;
    [Header("关卡1")]
    public GameObject _levelGo;
    [Header("进度条")]
    public Text _percentText;
    [Header("三倍领取")]
    public GameObject threeGetGo;
    [Header("三倍金币显示")]
    public Text threeGetText;
    [Header("幸运大奖按钮")]
    public GameObject luckyButtonGo;
    [Header("幸运大奖窗口")]
    public GameObject luckyPanelGo;
    [Header("幸运大奖进度条")]
    public Image barImage;
    [Header("广告Panel")]
    public GameObject adPanelGo;
    [Header("幸运大奖总进度")]
    public int totalTimes = 5;

    void OnEnable()
    {
        adPanelGo.SetActive(!AndroidUtil.Instance.HideAD()); //ios隐藏广告面板
        ThreeTimesShowAD(AdLocation.Result); //每三次显示广告
        luckyPanelGo.SetActive(false);
        Refresh();
        // Paired with the RemoveEvent in OnDisable; the outcome of the triple-reward ad arrives
        // through this handler.
        AdControl.Instance.eventDic.RegistEvent(EventCode.ResultThirdAward, AndroidCallBack);
    }

    void OnDisable()
    {
        AdControl.Instance.eventDic.RemoveEvent(EventCode.ResultThirdAward, AndroidCallBack);
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void Refresh()
    {
        int level = SceneControl.Instance.CurLevel;
        _levelText_1.text = (level - 1).ToString();
        _levelText_2.text = level.ToString();
        _levelText_3.text = (level + 1).ToString();
        _levelGo.SetActive(level > 1);

        // Truncating cast: a BarPercent of 0.257 gives 25, so the text reads 75.
        _percentText.text = (100 - (int)(VirusSpawner.Instance.BarPercent() * 100)) + "%已清除" ;

        int jewel = SceneControl.Instance.PlayCoin;
        if ( jewel > 0)
        {
            // Runs on every enable with coins earned, so reopening the window counts again.
            int times = PlayerPrefs.GetInt(UIMgr.Key_LuckyAwardTimes, 0);
            times++;
            PlayerPrefs.SetInt(UIMgr.Key_LuckyAwardTimes, times) ;
        }
        _jewelText.text = "x" + Common.NumberConversion(jewel);
        threeGetText.text = Common.NumberConversion(jewel * 3);
        int luckyTimes = PlayerPrefs.GetInt(UIMgr.Key_LuckyAwardTimes, 0);
        // With totalTimes 5, a count of 3 fills 0.6; a count of 7 is clamped to 1.
        barImage.fillAmount = Mathf.Min((float)luckyTimes / totalTimes, 1);
        // With coins earned, exactly one of the two reward buttons shows; with none, neither does.
        threeGetGo.SetActive(luckyTimes < totalTimes && jewel > 0);
        luckyButtonGo.SetActive(luckyTimes >= totalTimes && jewel > 0);
    }

    public void Btn_OnRestartClick()
    {
        Debug.LogError("重新开始...........");
        ReturnMainWindow();
    }
    public void Btn_OnReturnMainClick()
    {
        Debug.LogError("返回主界面...........");
        ReturnMainWindow();
    }
    public void Btn_OnLuckyWindowShowClick()
    {
        luckyPanelGo.SetActive(true);
    }
    public void Btn_OnThreeGetGodClick()
    {
        AdControl.Instance.ShowAd(AdLocation.ResultThirdAward, null);
    }

    void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }
        threeGetGo.SetActive(false);
        // Gold gets twice PlayCoin while the label shows three times it.
        GoldMgr.Instance.AddGold(SceneControl.Instance.PlayCoin * 2);
        _jewelText.text = "x" + Common.NumberConversion(SceneControl.Instance.PlayCoin * 3);
        ReturnMainWindow();
    }
    void ThreeTimesShowAD(AdLocation adLocation)
    {
        int times = PlayerPrefs.GetInt(Key_ResultWindowTimes, 0);
        times++;
        // Stored 2 becomes 3, shows the ad and saves 0, so ads fall on the 3rd, 6th and later
        // openings.
        if (times >= 3)
        {
            AdControl.Instance.ShowAd(adLocation, null); //显示广告
            times = 0;
        }
        PlayerPrefs.SetInt(Key_ResultWindowTimes, times);
    }

    public void LuckyAwardTurnAround(int mul)
    {
        PlayerPrefs.SetInt(UIMgr.Key_LuckyAwardTimes, 0);
        // For mul 3, gold gets 2 × PlayCoin and the label shows 3 × PlayCoin.
        GoldMgr.Instance.AddGold(SceneControl.Instance.PlayCoin * (mul - 1));
        _jewelText.text = "x" + Common.NumberConversion(SceneControl.Instance.PlayCoin * mul);
        // Read back after the reset above, so the bar drops to 0.
        int luckyTimes = PlayerPrefs.GetInt(UIMgr.Key_LuckyAwardTimes, 0);
        barImage.fillAmount = Mathf.Min((float)luckyTimes / totalTimes, 1);
        luckyButtonGo.SetActive(false);
        ReturnMainWindow();
    }

    private void ReturnMainWindow()
    {
        MainWindow.Instance.isCreateAnimation = true;
        Player.Instance.HomeWindowState();
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
    }
}
