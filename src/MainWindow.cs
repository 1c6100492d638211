/*
 * Main menu window: a static Instance lets the upgrade panels and the daily-gold panel call
 * Refresh after changes. Refresh shows the previous, current and next level numbers and the coin
 * count, and turns on up-arrow hints when an upgrade is affordable. The three entries of
 * _buttonImageList are used in the fixed order fire power, sub-plane, gold earnings;
 * MessageSetShow opens at most one of the matching panels and lights only its button. The
 * sub-plane button only spawns a hint, throttled to one per second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按钮图片控制
/// </summary>
[System.Serializable]
public class ButtonImageControl
{
    [Header("属性")]
    public ButtonSetType type;
    [Header("属性按钮")] public Image btnImage;
    [Header("亮图标")]
    public Sprite lightSprite;
    [Header("暗图标")]
    public Sprite hintSprite;
    [Header("up升级图片提示")]
    public GameObject upGo;
}

/// <summary>
/// Inspector data for a tween: target object, curve, target position, style, easing, delay and
/// time-scale flag.
/// </summary>
[Serializable]
public class TweenerParam
{
    public GameObject targetGo;
    public AnimationCurve curve;
    public Vector3 targetPos;
    public UITweener.Style style;
    public EaseType easeType;
    public float delay;
    public bool ignoreTimeScale;
}

public class MainWindow : MonoBehaviour
{
    public static MainWindow Instance;

    [Header("当前关卡")] public Text _levelText;
    [Header("关卡数值 1")] public Text _levelText_1;
    [Header("关卡数值 2")] public Text _levelText_2;
    [Header("关卡数值 3")] public Text _levelText_3;

    [Header("金币数量")]
    public Text _jewelText;

    [Header("火力设置")]
    public GameObject setMessageGo;

    [Header("辅机设置")]
    public GameObject subPlaneSetMessageGo;

    [Header("金币收益设置")]
    public GameObject goldValueSetMessageGo;

    [Header("标题动画数据")] public TweenerParam titleParam;

    public GameObject _inputGo;
    [Header("按钮显示设置")]
    public List<ButtonImageControl> _buttonImageList;

    [Header("提示父物体")] public Transform hintParentTrans;

    [Header("提示")] public GameObject hintPrefab;
    private bool isInput;
    private Vector3 inPosition;
    private Vector3 outPosition;

    private RectTransform setRect;

    [Header("金币动画父物体")] public Transform coinPos;

    [Header("金币Bezier运动预置")] public GameObject[] jewelPrefabs;

    [HideInInspector] public bool isCreateAnimation = false;


    private void Awake()
    {
        // The most recently awakened window becomes the shared instance used by Refresh callers.
        Instance = this;
    }

    private void OnEnable()
    {
        // Every time the window opens, all three settings panels start closed.
        MessageSetShow(false, false, false);
        SoundSys.Instance.PlayBGMusic(BgMusicType.main, 1, 1);
        Refresh();
        Player.Instance.ClearScreen();
        CreateJeweAnimation();
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Refresh()
    {
        int curLevel = SceneControl.Instance.CurLevel;
        _levelText.text = "第" + curLevel + "关";
        // Shows the neighbouring level numbers; for example, level 5 shows 4, 5 and 6.
        _levelText_1.text = (curLevel - 1).ToString();
        _levelText_2.text = (curLevel).ToString();
        _levelText_3.text = (curLevel + 1).ToString();
        _jewelText.text = Common.NumberConversion(GoldMgr.Instance.GetCoin);
        int curGold = GoldMgr.Instance.GetCoin;

        // The fire-power hint shows if the bullet upgrade is affordable and not at full level, or
        // if the fire-power upgrade is affordable on its own.
        _buttonImageList[0].upGo
            .SetActive(
                ((curGold >= PlayerDataMgr.Instance.LevelUpGroupBulletGold()) &&
                 !PlayerDataMgr.Instance.FullLevel()) || (curGold >= PlayerDataMgr.Instance.LevelUpFirePowerGold()));
        // The sub-plane hint is always off.
        _buttonImageList[1].upGo.SetActive(false);
        // The gold hint shows if either of the two gold upgrades (types 1 and 2) is affordable.
        _buttonImageList[2].upGo
            .SetActive((curGold >= PlayerDataMgr.Instance.LevelUpGoldValueGold(1)) ||
                       (curGold >= PlayerDataMgr.Instance.LevelUpGoldValueGold(2)));
    }


    /// <summary>
    /// Each flag controls one panel and one button sprite; passing all false closes everything.
    /// </summary>
    private void MessageSetShow(bool plane, bool subPlane, bool gold)
    {
        setMessageGo.SetActive(plane);
        subPlaneSetMessageGo.SetActive(subPlane);
        goldValueSetMessageGo.SetActive(gold);
        _buttonImageList[0].btnImage.sprite = plane ? _buttonImageList[0].lightSprite :
            _buttonImageList[0].hintSprite;
        _buttonImageList[1].btnImage.sprite = subPlane ? _buttonImageList[1].lightSprite :
            _buttonImageList[1].hintSprite;
        _buttonImageList[2].btnImage.sprite = gold ? _buttonImageList[2].lightSprite :
            _buttonImageList[2].hintSprite;
    }


    /// <summary>
    ///     初始化
    /// </summary>
    public void Init()
    {
        Refresh();
    }


    /// <summary>
    ///     基础设置
    /// </summary>
    public void Btn_OnSetClick()
    {
        Debug.LogError("基础设置...........");
        UIMgr.Instance.ShowDlg(UIDlgId.SettingDlg);
    }


    /// <summary>
    ///     开始游戏
    /// </summary>
    public void Btn_OnStartGameClick()
    {
        UIMgr.Instance.ChangeWindow(UIWindowID.Playing);
        SceneControl.Instance.StartPlayerGame();
    }


    /// <summary>
    ///     飞机火力设置
    /// </summary>
    public void Btn_OnPlaneFireSetClick()
    {
        Debug.LogError("飞机火力设置.............");
        MessageSetShow(true, false, false);
    }


    /// <summary>
    ///     辅机设置
    /// </summary>
    public void Btn_OnSubPlantSetClick()
    {
        Debug.LogError("辅机设置.............");

        // Only lights the sub-plane button's sprite; no panel is opened for it.
        _buttonImageList[1].btnImage.sprite = _buttonImageList[1].lightSprite;
        // While the one-second throttle from InputControl is running, no new hint is spawned.
        if (isInput)
        {
            return;
        }

        GameObject hintGo = Instantiate(hintPrefab, hintParentTrans);
        hintGo.transform.localScale = Vector3.one;
        hintGo.SetActive(true);
        StartCoroutine(InputControl());
    }


    /// <summary>
    /// Sets isInput for one second so repeated taps within that time spawn no extra hints.
    /// </summary>
    IEnumerator InputControl()
    {
        isInput = true;
        yield return new WaitForSeconds(1f);
        isInput = false;
    }


    /// <summary>
    ///     金币收益设置
    /// </summary>
    public void Btn_OnGoldValueSetClick()
    {
        Debug.LogError("金币收益设置.............");
        MessageSetShow(false, false, true);
    }


    /// <summary>
    /// Tapping the blank area closes whichever settings panel is open.
    /// </summary>
    public void Btn_OnInputBlankClick()
    {
        MessageSetShow(false, false, false);
    }


    private void CreateJeweAnimation()
    {
        // Coin animations spawn only when isCreateAnimation has been set; by default it is false.
        if (!isCreateAnimation)
        {
            return;
        }

        // One instance of each prefab is spawned under coinPos.
        for (int i = 0; i < jewelPrefabs.Length; i++)
        {
            GameObject go = Instantiate(jewelPrefabs[i], coinPos);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
        }
    }
}
