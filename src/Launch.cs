/*
 * Bootstraps the game. Awake publishes the static Instance, and the Start coroutine then runs
 * LoadingData, which loads the map, player data, virus type lists and sound settings, one step per
 * frame. After that it shows the start scene and initializes gold. Other classes read the config
 * objects held here, so this component must wake before they are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Launch : MonoBehaviour
{
    public static Launch Instance;

    [Header("是否开启测试路段")]
    public bool isOpen;
    [Header("测试路段index")]
    public int index;

    public VirusTypeConfig _virusTypeConfig;
    public VirusTypeListConfig _virusTypeListConfig;
    public VirusGroupType _virusGroupType;//病毒出现类型

    public StageVirusConfig _stageVirusConfig;

    public ConfigStage _configStage;

    public LevelUpConfig _levelUpConfig;

    public TipsMessageConfig _TipsMessageConfig;

    public GoldValueConfig _goldValueConfig;

    //开始场景
    public GameObject sceneStart;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        // Waiting on the nested coroutine ensures every load step finishes before the start scene
        // appears.
        yield return StartCoroutine(LoadingData());
        sceneStart.gameObject.SetActive(true);
        GoldMgr.Instance.Init();
    }

    IEnumerator LoadingData()
    {
        yield return null;
        //加载地图
        SceneControl.Instance.LoadingData(index, isOpen);
        yield return null;
        //加载玩家数据
        PlayerDataMgr.Instance.LoadPlayerData();
        yield return null;
        //加载病毒类型
        _virusTypeListConfig.Deserialize();
        yield return null;
        //加载音乐信息
        SoundManager.Instance.InitData();

    }

    void Update()
    {
        // Pressing B reloads the saved player data from PlayerPrefs at any time.
        if (Input.GetKeyDown(KeyCode.B))
        {
            PlayerDataMgr.Instance.LoadPlayerData();
        }
    }

}
