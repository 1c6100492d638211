/*
 * Drives the in-play HUD. Each frame it copies the spawner's progress bar and the play coin count
 * into UI text. On enable it shows a banner ad, starts the play music and fills the three level
 * labels. SpawnJewel turns a world position into screen space and starts a coroutine that spawns
 * jewel sprites under partentTrans, each easing toward targetTrans in its own coroutine; how many
 * spawn and how they spread depends on GameMgr's CoinBuff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayWindow : MonoBehaviour
{

    [Header("当前金币数量")]
    public Text _curJewelText;

    [Header("关卡数值 1")]
    public Text _levelText_1;
    [Header("关卡数值 2")]
    public Text _levelText_2;
    [Header("关卡数值 3")]
    public Text _levelText_3;

    [Header("关卡1")]
    public GameObject _levelGo;


    public Image fillImage;
    public Text fillText;

    public GameObject jewelPrefab;
    public RectTransform targetTrans;
    public Transform partentTrans;
    /// <summary>
    /// Buff indicators; every entry must carry a BuffShow component or BuffShow throws on it.
    /// </summary>
    public List<GameObject> _buffList;


    [Header("暂停")]
    public GameObject pauseGo;




    private float _barPercent;
    /// <summary>
    /// Set in Awake, so it points at the last PlayWindow to wake.
    /// </summary>
    public static PlayWindow Instance;

    public float _jewelSpeed = 1f;
    // Use this for initialization


    void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        AdControl.Instance.ShowAd(AdLocation.PlayingBanner, null);
        SoundSys.Instance.PlayBGMusic(BgMusicType.play, 1, 1);
        Refresh();
    }
    private void OnDisable()
    {
        AdControl.Instance.ShowAd(AdLocation.QuitPlayBanner, null);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _barPercent = VirusSpawner.Instance.BarPercent();
        fillImage.fillAmount = _barPercent;
        // Rounds up, so 0.421 shows as 43% and any nonzero progress shows at least 1%.
        fillText.text = Mathf.Ceil(_barPercent * 100) + "%";

        _curJewelText.text = Common.NumberConversion(SceneControl.Instance.PlayCoin);
    }

    public void Refresh()
    {
        int level = SceneControl.Instance.CurLevel;
        // Labels show previous, current and next level; at level 1 this gives 0, 1 and 2.
        _levelText_1.text = (level - 1).ToString();
        _levelText_2.text = (level).ToString();
        _levelText_3.text = (level + 1).ToString();

        _levelGo.SetActive(level > 1 ? true : false);
    }

    /// <summary>
    /// 在Pos处生成宝石
    /// </summary>
    /// <param name="startPos"></param>
    public void SpawnJewel(Vector3 startPos)
    {
        // Jewels live on the UI canvas, so the world position is turned into screen pixels first.
        Vector3 scrennPos = Camera.main.WorldToScreenPoint(startPos);

        StartCoroutine(JewelMoveTrack(scrennPos));
    }

    private IEnumerator JewelMoveTrack(Vector3 screenPos)
    {
        yield return null;

        //一条线运动
        if (GameMgr.Instance.CoinBuff == 1)
        {
            // CoinBuff 1 spawns three jewels from one point, 0.1 s apart, so they trail along one
            // line; any CoinBuff other than 1 or 2 spawns nothing.
            for (int i = 0; i < 3; i++)
            {
                GameObject _jewelGo = GameObject.Instantiate(jewelPrefab, screenPos, Quaternion.identity);
                _jewelGo.transform.SetParent(partentTrans);
                _jewelGo.SetActive(true);
                // The target is read at spawn time, so jewels already in flight do not follow a
                // target that moves later.
                StartCoroutine(OneSelfJewelMove(_jewelGo.GetComponent<RectTransform>(), targetTrans.anchoredPosition));
                yield return new WaitForSeconds(0.1f);

            }
        }
        //两条线运动
        if (GameMgr.Instance.CoinBuff == 2)
        {
            for (int i = 0; i < 6; i++)
            {
                Vector3 middleTrans;
                // Even indices start offset left and down, odd ones right and up, each axis by an
                // integer 30 to 99 pixels, giving two streams.
                if (i % 2 == 0)
                {
                    middleTrans = Vector3.left * Random.Range(30, 100) + Vector3.down * Random.Range(30, 100);
                }
                else
                {
                    middleTrans = Vector3.right * Random.Range(30, 100) + Vector3.up * Random.Range(30, 100);
                }

                GameObject _jewelGo = GameObject.Instantiate(jewelPrefab, screenPos + middleTrans, Quaternion.identity);

                _jewelGo.transform.SetParent(partentTrans);

                _jewelGo.SetActive(true);
                StartCoroutine(OneSelfJewelMove(_jewelGo.GetComponent<RectTransform>(), targetTrans.anchoredPosition));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// 单个宝石的随机位置
    /// </summary>
    /// <param name="_rectTransform"></param>
    /// <param name="_targetPos"></param>
    /// <returns></returns>
    private IEnumerator OneSelfJewelMove(RectTransform _rectTransform, Vector3 _targetPos)
    {
        yield return null;

        // Each step covers 20% of the remaining gap, so 100 becomes 80, 64, 51.2 and so on; it
        // never reaches zero, hence the 0.1 threshold and the snap after the loop.
        while (Mathf.Abs(Vector3.Distance(_rectTransform.anchoredPosition, _targetPos)) > 0.1f)
        {
            _rectTransform.anchoredPosition = Vector3.Lerp(_rectTransform.anchoredPosition, _targetPos, 0.2f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        _rectTransform.anchoredPosition = _targetPos;
    }
    /// <summary>
    /// 跳转到第二个点再移动到目标位置
    /// </summary>
    /// <param name="_rectTransform"></param>
    /// <param name="_targetPos_1"></param>
    /// <param name="_targetPos_2"></param>
    /// <returns></returns>
    private IEnumerator EatBuffJewelMove(RectTransform _rectTransform, Vector3 _targetPos_1, Vector3 _targetPos_2)
    {
        // The lerp factor starts at 0.2 and grows with elapsed time up to 0.5, so each leg speeds
        // up; the first leg stops within 0.3 of the midpoint.
        float _time_1 = 0.2f;
        float _time_2 = 0.2f;
        yield return null;

        while (Mathf.Abs(Vector3.Distance(_rectTransform.anchoredPosition, _targetPos_1)) > 0.3f)
        {
            float t = Mathf.Min(_time_1, 0.5f);
            _rectTransform.anchoredPosition = Vector3.Lerp(_rectTransform.anchoredPosition, _targetPos_1, t);
            yield return new WaitForSeconds(Time.deltaTime);
            _time_1 += Time.deltaTime;
        }

        while (Mathf.Abs(Vector3.Distance(_rectTransform.anchoredPosition, _targetPos_2)) > 0.1f)
        {
            float t = Mathf.Min(_time_2, 0.5f);
            _rectTransform.anchoredPosition = Vector3.Lerp(_rectTransform.anchoredPosition, _targetPos_2, t);
            yield return new WaitForSeconds(Time.deltaTime);
            _time_2 += Time.deltaTime;
        }
        _rectTransform.anchoredPosition = _targetPos_2;
    }
    /// <summary>
    /// 获取buff加成时的显示
    /// </summary>
    /// <param name="type"></param>
    public void BuffShow(BuffType type)
    {
        // Only matching indicators are switched on; none are hidden here.
        for (int i = 0; i < _buffList.Count; i++)
        {
            if (_buffList[i].GetComponent<BuffShow>()._type == type)
            {
                _buffList[i].SetActive(true);
            }
        }
    }


    public void Btn_OnSetClick()
    {
        UIMgr.Instance.ShowDlg(UIDlgId.SettingDlg);
    }
    public void OnPauseBaffle()
    {
        pauseGo.SetActive(true);
    }
}
