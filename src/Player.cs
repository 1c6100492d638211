/*
 * Drives the player's plane while SceneControl reports play. Each frame Update turns the mouse
 * into press, hold and release edges. Control uses those edges to drag and bank the plane and to
 * switch between fire and flameout. FireGroup then spawns a volley sized by groupbulletLevel, and
 * the buff countdowns run. Pick-up buffs change shared values (groupbulletLevel,
 * GameMgr.Instance.CoinBuff) or raise events for listeners, and each buff's End method undoes its
 * change. Game flow reaches the player through the static Instance, via InitData, Die, ReVive and
 * HomeWindowState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum PlayerState
    {
        idle,           // 闲置状态             忽略所有碰撞和子弹
        die,            // 死亡状态             触发死亡事件
        fire,           // 正常状态             碰撞和子弹触发相关事件
        Invincible,     // 无敌状态             忽略所有碰撞和子弹
        flameout,       // 熄火状态             碰撞和子弹触发相关事件
        passLevel,      // 通过关卡             忽略所有碰撞和子弹
    }
    /// <summary>
    /// Within this class it is set to fire on start, press and revive, to flameout on release, to
    /// die in Die and to idle in HomeWindowState; other values arrive only through SetPlayerState
    /// or direct assignment.
    /// </summary>
    public PlayerState _playerState;
    public PlayerState playerState { get { return _playerState; } }

    //---------------- 控制相关 -------------------
    public static Player Instance;
    /// <summary>
    /// 初始化位置
    /// </summary>
    [Header("初始化位置")]
    public Transform startTrans;
    /// <summary>
    /// 飞机模型
    /// </summary>
    [Header("飞机模型")]
    public GameObject flyMode;
    /// <summary>
    /// 子弹起始发射点
    /// </summary>
    [Header("子弹起始发射点")]
    public Transform fireOrgPos;
    /// <summary>
    /// 复活光罩
    /// </summary>
    [Header("复活光罩")]
    public GameObject reviveEffectGo;
    /// <summary>
    /// 爆炸特效
    /// </summary>
    [Header("爆炸特效")]
    public GameObject explosionEffectGo;
    /// <summary>
    /// 是否按下
    /// </summary>
    private bool fire = false;
    /// <summary>
    /// 本帧按下
    /// </summary>
    private bool fire_down = false;
    /// <summary>
    /// 上一帧是否按下
    /// </summary>
    private bool fire_prev = false;
    /// <summary>
    /// 弹起
    /// </summary>
    private bool fire_up = false;
    /// <summary>
    /// 鼠标屏幕坐标
    /// </summary>
    private Vector2 screenInp = Vector2.zero;
    /// <summary>
    /// 移动起始位置
    /// </summary>
    private Vector3 start = Vector3.zero;
    /// <summary>
    /// 移动结束位置
    /// </summary>
    private Vector3 end = Vector3.zero;
    /// <summary>
    /// 移动速度
    /// </summary>
    private float speed = 10f;
    /// <summary>
    /// 子弹速度
    /// </summary>
    public float bulletSpeed = 30f;
    /// <summary>
    /// 开火间隔
    /// </summary>
    public float fireInterval = 0.3f;
    /// <summary>
    /// 拖拽相机
    /// </summary>
    public Camera camera;
    /// <summary>
    /// 最大子弹等级
    /// </summary>
    private int MaxBulletLevel = 200;
    /// <summary>
    /// 是否开始拖动
    /// </summary>
    private bool started = false;
    /// <summary>
    /// 拖动对象的标准化坐标
    /// </summary>
    private Vector3 _vec3TargetScreenSpace;
    /// <summary>
    /// 拖动对象的世界坐标
    /// </summary>
    private Vector3 _vec3TargetWorldSpace;
    /// <summary>
    /// Transform类型变量,用于储存拖动对象
    /// </summary>
    private Transform _trans;
    /// <summary>
    /// 鼠标的标准化坐标
    /// </summary>
    private Vector3 _vec3MouseScreenSpace;
    /// <summary>
    /// 拖动对象原始坐标的偏移位置
    /// </summary>
    private Vector3 _vec3Offset;
    /// <summary>
    /// 子弹同一等级发射子弹数
    /// </summary>
    private int bulletArray = 40;
    /// <summary>
    /// 前后发射子弹群最小子弹间隔
    /// </summary>
    private float startSpacing = 0.1f;
    /// <summary>
    /// 前后发射子弹群最大子弹间隔
    /// </summary>
    private float endSpacing = 0.4f;
    /// <summary>
    /// 总共前后子弹集合间隔切换时间
    /// </summary>
    private float tweenTimer = 0.1f;
    /// <summary>
    /// Fetched from the model in Start; FireGroup cross-fades its Fire clip on every volley, so
    /// Start must have run before the first shot.
    /// </summary>
    private Animation animation;
    /// <summary>
    /// 当前子弹集装配
    /// </summary>
    public GameObject bullet;
    /// <summary>
    /// 子弹等级
    /// </summary>
    private int groupbulletLevel = 1;
    /// <summary>
    /// 射击冷却
    /// </summary>
    private float fireCd;
    /// <summary>
    /// 溢出数量
    /// </summary>
    private int groupOverflow = 0;

    /// <summary>
    /// 是否是无敌状态
    /// </summary>
    private bool isInvincible = false;
    /// <summary>
    /// 无敌状态定时器
    /// </summary>
    private float invincibleTimer;

    /// <summary>
    /// Each event is raised only when it has subscribers. The virus speed pairs come from the
    /// weaken and speed-up buffs, AddFirePowerEvent carries the fire-power level to apply, and the
    /// sleep pair comes from releasing the button and from pressing it again in flameout.
    /// </summary>
    public System.Action ClearScreenEvent;
    public System.Action VirusSlowDownSpeedEvent;
    public System.Action EndVirusSlowDownSpeedEvent;
    public System.Action VirusIncreaseSpeedEvent;
    public System.Action EndVirusIncreaseSpeedEvent;
    public System.Action<int> AddFirePowerEvent;
    public System.Action VirusSleepEvent;
    public System.Action EndSleepEvent;
    //---------------- 道具效果相关 -------------------
    private bool isAddFirePower = false;
    private float addFirePowertimer;

    private bool isDoubleBullet = false;
    private float doubleBulletTimer;

    private bool isWeakenVirus = false;
    private float weakenVirusBuffTimer;

    private bool isIncreaseVirus = false;
    private float increaseVirusTimer;

    private bool isMoreCoin = false;
    private float moreCoinBuffTimer;

    /// <summary>
    /// Buffs listed as active: only fire power and more coin are added, each at most once, and
    /// callers read this same instance through CurBuffMessage.
    /// </summary>
    private List<BuffType> _curBuffList;

    void Awake ()
    {
        Instance = this;
        _trans = transform;
        _curBuffList = new List<BuffType>();
    }

    private void Start ()
    {
        animation = flyMode.GetComponent<Animation>();
    }

    void OnEnable ()
    {
        // Needs PlayerDataMgr and SceneControl instances to exist already; a bullet level-up
        // reloads groupbulletLevel and each game start calls InitData, and OnDisable removes the
        // same handlers.
        PlayerDataMgr.Instance.LevelUpGroupBulletLevelEvent += ReSetAttributesData;
        SceneControl.Instance.onStartGame += InitData;
    }

    void OnDisable ()
    {
        PlayerDataMgr.Instance.LevelUpGroupBulletLevelEvent -= ReSetAttributesData;
        SceneControl.Instance.onStartGame -= InitData;
    }

    void Update ()
    {
        // While not playing nothing below runs, so after Die the plane neither moves nor fires and
        // every buff countdown is frozen.
        if (!SceneControl.Instance.isPlaying)
            return;
        // Clamps the mouse to the screen in pixels by mapping x to -1..1, clamping and mapping
        // back, while y is negated twice and keeps its orientation; on a 1000-pixel-wide screen x
        // = 1500 gives (1500 - 500) / 1000 * 2 = 2, clamped to 1, so 1000.
        screenInp = new Vector2(Mathf.Clamp((Input.mousePosition.x - Screen.width / 2) / Screen.width * 2f, -1f, 1f),
            Mathf.Clamp(-(Input.mousePosition.y - Screen.height / 2) / Screen.height * 2f, -1f, 1f));
        screenInp.x = (screenInp.x + 1f) * 0.5f;
        screenInp.y = (-screenInp.y + 1f) * 0.5f;
        screenInp.x *= Screen.width;
        screenInp.y *= Screen.height;

        // Both edge flags are cleared every frame so each stays true only on the frame the button
        // changes, and fire_prev must be updated only after both tests.
        fire_down = false;
        fire_up = false;
        fire = Input.GetMouseButton(0);
        if (fire && !fire_prev)
            fire_down = true;
        if (!fire && fire_prev)
            fire_up = true;
        fire_prev = fire;
        // Control runs before FireGroup, so a press that leaves flameout can fire on that same
        // frame.
        Control();
        FireGroup(groupbulletLevel);
        UpdateAddFirePowerBuffTimer();
        UpdateWeakenVirusBuff();
        UpdateincreaseVirusBuffTimer();
        UpdateMoreCoinBuffTimer();
        UpdateDoubleBulletBuffTimer();
        UpdateinvincibleTimer();
    }

    void Control ()
    {
        // A new press restores time scale 1, wakes from flameout by raising EndSleepEvent, and
        // seeds start and end with the same point so the first held frame sees no sideways move.
        if (fire_down)
        {
            if (_playerState == PlayerState.flameout)
                if (EndSleepEvent != null)
                    EndSleepEvent();
            if (_playerState == PlayerState.flameout)
                _playerState = PlayerState.fire;
            Time.timeScale = 1;
            started = true;
            start = screenInp;
            end = screenInp;
        }
        // start holds this frame's pointer and end holds last frame's pointer. So end.x - start.x
        // > 0.5 means a move left of over half a pixel and the model banks toward 210, a move
        // right banks toward 150, and otherwise it eases back to 180.
        if (fire && started)
        {
            start = screenInp;
            StartCoroutine(startMove());
            if (end.x - start.x > 0.5f)
            {
                startRotate(210);
            }
            else if (start.x - end.x > 0.5f)
            {
                startRotate(150);
            }
            else
            {
                startRotate(180);
            }
            end = screenInp;
        }
        // On release, VirusSleepEvent is raised and PlayWindow shows its pause baffle when it
        // exists. A fire state drops to flameout, which stops FireGroup until the next press, and
        // other states are left as they are.
        if (fire_up)
        {
            if (VirusSleepEvent != null)
                VirusSleepEvent();

            if (PlayWindow.Instance != null)
                PlayWindow.Instance.OnPauseBaffle();
            if (_playerState == PlayerState.fire)
                _playerState = PlayerState.flameout;
        }

        if (fire_up && started)
        {
            started = false;
        }
        if (!fire && !started)
        {
            startRotate(180);
        }
    }

    /// <summary> 飞机revolve </summary>
    void startRotate(float end)
    {
        // Lerps the current yaw toward the target with t = speed * deltaTime, so at 60 fps (t
        // about 0.17) each frame closes about a sixth of the remaining gap, an eased turn with no
        // snap.
        float current = flyMode.transform.eulerAngles.y;
        Vector3 transEA = flyMode.transform.eulerAngles;
        transEA.y = Mathf.Lerp(current, end, speed * Time.deltaTime);
        flyMode.transform.eulerAngles = transEA;
    }

    private IEnumerator startMove()
    {
        // The plane's screen depth serves as z for every conversion, and the stored offset keeps
        // the plane at its grab distance instead of jumping under the pointer.
        _vec3TargetScreenSpace = camera.WorldToScreenPoint(_trans.position);
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
        _vec3Offset = _trans.position - camera.ScreenToWorldPoint(_vec3MouseScreenSpace);
        while (Input.GetMouseButton(0))
        {
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            _vec3TargetWorldSpace = camera.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;

            // Keeps the plane within x -6.5..6.5 and y -11..12 in world units, stepping with the
            // physics update until the left button is released.
            _vec3TargetWorldSpace.x = Mathf.Clamp(_vec3TargetWorldSpace.x, -6.5f, 6.5f);
            _vec3TargetWorldSpace.y = Mathf.Clamp(_vec3TargetWorldSpace.y, -11f, 12f);
            _trans.position = _vec3TargetWorldSpace;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Spawns one bullet at the player moving along its up axis, at most once per fireInterval as
    /// measured by Time.time.
    /// </summary>
    private void Fire()
    {
        if (fireCd > Time.time)
            return;

        GameObject _go = Instantiate(bullet, transform.position, Quaternion.identity);
        Rigidbody _goRigidbody = _go.GetComponent<Rigidbody>();
        _goRigidbody.velocity = transform.up * bulletSpeed;
        fireCd = Time.time + fireInterval;
    }

    private void CalculationFireGroup(int overflowNum) { }

    private void FireGroup(int num)
    {
        // No volley is fired in flameout, and none before the time in fireCd, which is set from
        // RealTime.time after the previous volley.
        if (_playerState == PlayerState.flameout)
            return;
        if (fireCd > RealTime.time)
            return;
        // Every 20 levels add a bullet, and the position within the band gives a 5% chance per
        // step of one more. For num = 19 that is 1 bullet with _level = 18, so a roll below 90
        // adds a second bullet 90% of the time. For num = 20 or 40, _level is -1 and no extra
        // bullet is possible.
        int _bulletArray = num / 20 + 1;
        int _level = num % 20 - 1;
        _bulletArray = UnityEngine.Random.Range(0, 100) >= _level * 5 ? _bulletArray : _bulletArray + 1;
        animation.CrossFade("Fire", 0.1f);
        // Empty parent for this volley; its DieTimer gets 2 seconds and every bullet below is
        // placed under it.
        GameObject _bulletGroup = new GameObject("groupBullet");
        _bulletGroup.AddComponent<DieTimer>().SecondsToDie = 2;

        //子弹集 前后开启坐标
        //子弹集起始坐标
        Vector3 _startPos = fireOrgPos.position;
        // Spawn row spaced startSpacing apart and centred with integer division: for 3 bullets, (3
        // - 1) / 2 = 1, so spawns sit at -0.1, 0 and +0.1 from fireOrgPos.
        _startPos.x = fireOrgPos.position.x - ((_bulletArray - 1) / 2) * startSpacing;
        //子弹前后坐标间隔
        Vector3 _fireOrgPosSpacing = fireOrgPos.position;
        //子弹之间间隔
        Vector3 _fireOrgPosDistance = fireOrgPos.position;
        // A wider row spaced by endSpacing supplies targets, and bullet i spawns in slot i of the
        // narrow row with slot i of this row as its targetPos; for 3 bullets the targets sit at
        // -0.4, 0 and +0.4.
        _fireOrgPosDistance.x = fireOrgPos.position.x - ((_bulletArray - 1) / 2) * endSpacing;
        //子弹集 前后结束
        Vector3 _positionDistanceEnd = fireOrgPos.position;
        bool _isMiddle = _bulletArray % 2 == 0 ? true : false;
        // For an even count, both rows move left by half their spacing once, so the group is
        // centred on the plane as an odd one is.
        if (_isMiddle)
        {
            //子弹个数为偶数
            _startPos.x = _startPos.x - startSpacing / 2;
            // For 4 bullets, (4 - 1) / 2 = 1 gives -0.1, and this half step makes it -0.15, so the
            // spawns sit at -0.15, -0.05, +0.05 and +0.15.
            _fireOrgPosDistance.x = _fireOrgPosDistance.x - endSpacing / 2;
        }
        //生成子弹组中的子弹
        for (int i = 0; i < _bulletArray; i++)
        {
            _fireOrgPosSpacing.x = _startPos.x + startSpacing * i;
            _positionDistanceEnd.x = _fireOrgPosDistance.x + endSpacing * i;
            GameObject _go = Instantiate(bullet, _fireOrgPosSpacing, Quaternion.identity);
            _go.transform.SetParent(_bulletGroup.transform);
            Rigidbody _goRigidbody = _go.GetComponent<Rigidbody>();
            _goRigidbody.velocity = transform.up * bulletSpeed;
            Bullet _bullet = _go.GetComponent<Bullet>();
            _bullet.targetPos = _positionDistanceEnd;
        }

        //下一次发射间隔
        fireCd = RealTime.time + fireInterval;
    }

    /// <summary>
    /// 消灭当前屏幕上的所有老鼠
    /// </summary>
    public void ClearScreen()
    {
        if (ClearScreenEvent != null)
            ClearScreenEvent();
        CleanAllBuff();
    }

    /// <summary>
    /// 玩家死亡
    /// </summary>
    public void Die()
    {
        //进入死亡状态
        _playerState = PlayerState.die;
        //游戏结束
        SceneControl.Instance.isPlaying = false;
    }

    public void SetPlayerState(PlayerState state)
    { _playerState = state; }
    /// <summary>
    /// 复活
    /// </summary>
    public void ReVive()
    {
        // Revives with 3 seconds of the isInvincible flag, which is separate from
        // PlayerState.Invincible; this method does not set that state.
        StartInvincibleState();
        //继续游戏
        _playerState = PlayerState.fire;
        SceneControl.Instance.isPlaying = true;
    }

    public bool InvincibleState
    {
        get { return isInvincible; }
    }

    /// <summary>
    /// 开始无敌状态
    /// </summary>
    private void StartInvincibleState()
    {
        isInvincible = true;
        invincibleTimer = 3f;
        // The shield is a child of the model so it follows the plane, and its DieTimer gets the
        // same 3 seconds as the countdown.
        GameObject go = Instantiate(reviveEffectGo, flyMode.transform);
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<DieTimer>().SecondsToDie = invincibleTimer;
        go.SetActive(true);
    }

    /// <summary>
    /// 无敌状态下状态时间刷新
    /// </summary>
    private void UpdateinvincibleTimer()
    {
        if (!isInvincible)
            return;
        invincibleTimer -= Time.deltaTime;
        if (invincibleTimer <= 0)
        {
            EndInvincibleState();
        }
    }

    /// <summary>
    /// 结束无敌状态
    /// </summary>
    private void EndInvincibleState()
    {
        isInvincible = false;
        invincibleTimer = 0;
    }

    //--------------------- 相关玩法 ---------------------
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // Runs on each game start: shows the model, enters fire, returns to startTrans with a
        // level model yaw of 180, reloads the stored bullet level and ends the running buffs.
        flyMode.SetActive(true);
        _playerState = PlayerState.fire;
        transform.localPosition = startTrans.localPosition;
        transform.localRotation = startTrans.localRotation;
        flyMode.transform.localEulerAngles = new Vector3(0, 180, 0);
        groupbulletLevel = PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel;
        CleanAllBuff();
    }

    /// <summary>
    /// 回到主页
    /// </summary>
    public void HomeWindowState()
    {
        flyMode.SetActive(true);
        transform.localPosition = startTrans.localPosition;
        transform.localRotation = startTrans.localRotation;
        _playerState = PlayerState.idle;
        // Pitches the model -50 degrees for the home screen, and InitData sets the pitch back to 0
        // when play starts.
        flyMode.transform.localEulerAngles = new Vector3(-50, 180, 0);
    }

    /// <summary>
    /// 重新设置数据
    /// </summary>
    public void ReSetAttributesData()
    {
        // During double bullet this replaces the boosted level with the stored level.
        groupbulletLevel = PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel;
    }

    /// <summary>
    /// 开始加速开火
    /// </summary>
    public void StartAddFirepower()
    {
        isAddFirePower = true;
        addFirePowertimer = 5;

        // Listeners get twice the stored fire-power level now and the plain level again in
        // EndAddFirePowerBuff.
        if (AddFirePowerEvent != null)
            AddFirePowerEvent(PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevel * 2);

        bool isHave = false;
        for (int i = 0; i < _curBuffList.Count; i++) { if (_curBuffList[i] == BuffType.addFirePower) { isHave = true; } }
        if (!isHave)
            _curBuffList.Add(BuffType.addFirePower);
        PlayWindow.Instance.BuffShow(BuffType.addFirePower);
    }

    /// <summary>
    /// 加速攻击状态时间刷新
    /// </summary>
    private void UpdateAddFirePowerBuffTimer()
    {
        if (!isAddFirePower)
            return;
        addFirePowertimer -= Time.deltaTime;

        if (addFirePowertimer <= 0)
        {
            EndAddFirePowerBuff();
        }
    }

    /// <summary>
    /// 结束加速开火效果
    /// </summary>
    private void EndAddFirePowerBuff()
    {
        isAddFirePower = false;
        addFirePowertimer = 0;
        if (AddFirePowerEvent != null)
            AddFirePowerEvent(PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevel);
        // List.Remove drops the first matching entry, and since Start adds at most one entry, the
        // entry is gone after this loop.
        for (int i = 0; i < _curBuffList.Count; i++)
        {
            if (_curBuffList[i] == BuffType.addFirePower)
            {
                _curBuffList.Remove(BuffType.addFirePower);
            }
        }
    }

    /// <summary>
    /// 开始双倍子弹
    /// </summary>
    public void StartDoubleBulletNum()
    {
        isDoubleBullet = true;
        doubleBulletTimer = 5;
        // Adds 60 levels, capped at MaxBulletLevel 200: from level 30, 90 gives 90 / 20 + 1 = 5
        // bullets, or 6 with a 45% chance; from 150, 210 is capped to 200 for exactly 11. This
        // buff is not added to _curBuffList.
        groupbulletLevel = Mathf.Min((PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel + 60), MaxBulletLevel);

        PlayWindow.Instance.BuffShow(BuffType.doubleBullet);
    }

    /// <summary>
    /// 双倍子弹
    /// </summary>
    private void UpdateDoubleBulletBuffTimer()
    {
        if (!isDoubleBullet)
            return;
        doubleBulletTimer -= Time.deltaTime;
        if (doubleBulletTimer <= 0)
        {
            EndDoubleBulletBuff();
        }
    }

    /// <summary>
    /// 结束双倍子弹
    /// </summary>
    private void EndDoubleBulletBuff()
    {
        isDoubleBullet = false;
        doubleBulletTimer = 0;
        groupbulletLevel = PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel;
    }

    /// <summary>
    /// 开始削弱病毒效果
    /// </summary>
    public void StartVirusWeaken()
    {
        isWeakenVirus = true;
        weakenVirusBuffTimer = 5;

        if (VirusSlowDownSpeedEvent != null)
            VirusSlowDownSpeedEvent();

        PlayWindow.Instance.BuffShow(BuffType.weakenVirus);
    }

    /// <summary>
    /// 削弱病毒效果计时器
    /// </summary>
    private void UpdateWeakenVirusBuff()
    {
        if (!isWeakenVirus)
            return;
        weakenVirusBuffTimer -= Time.deltaTime;
        if (weakenVirusBuffTimer <= 0)
        {
            EndWeakenVirusBuff();
        }
    }

    /// <summary>
    /// 结束削弱病毒效果
    /// </summary>
    private void EndWeakenVirusBuff()
    {
        isWeakenVirus = false;
        weakenVirusBuffTimer = 0;

        if (EndVirusSlowDownSpeedEvent != null)
            EndVirusSlowDownSpeedEvent();
    }

    /// <summary>
    /// 开始加速病毒效果
    /// </summary>
    public void StartVirusIncreaseSpeed()
    {
        // CleanAllBuff does not end this buff, so its 5-second countdown keeps running through
        // ClearScreen and InitData.
        isIncreaseVirus = true;
        increaseVirusTimer = 5;
        if (VirusIncreaseSpeedEvent != null)
            VirusIncreaseSpeedEvent();
        PlayWindow.Instance.BuffShow(BuffType.increaseVirus);
    }

    /// <summary>
    /// 加速病毒效果时间刷新
    /// </summary>
    private void UpdateincreaseVirusBuffTimer()
    {
        if (!isIncreaseVirus)
            return;
        increaseVirusTimer -= Time.deltaTime;
        if (increaseVirusTimer <= 0)
        {
            EndIncreaseVirusBuff();
        }
    }

    /// <summary>
    /// 结束加速病毒效果
    /// </summary>
    private void EndIncreaseVirusBuff()
    {
        isIncreaseVirus = false;
        increaseVirusTimer = 0;

        if (EndVirusIncreaseSpeedEvent != null)
            EndVirusIncreaseSpeedEvent();
    }

    /// <summary>
    /// 开始加倍金币获取效果
    /// </summary>
    public void StartMoreCoin()
    {
        isMoreCoin = true;
        moreCoinBuffTimer = 5;
        GameMgr.Instance.CoinBuff = 2;
        // The list check keeps a single entry, so ending the buff removes it for good.
        bool isHave = false;
        for (int i = 0; i < _curBuffList.Count; i++) { if (_curBuffList[i] == BuffType.moreCoin) { isHave = true; } }
        if (!isHave)
            _curBuffList.Add(BuffType.moreCoin);
        PlayWindow.Instance.BuffShow(BuffType.moreCoin);
    }

    /// <summary>
    /// 金币获取
    /// </summary>
    private void UpdateMoreCoinBuffTimer()
    {
        if (!isMoreCoin)
            return;
        moreCoinBuffTimer -= Time.deltaTime;
        if (moreCoinBuffTimer <= 0)
        {
            EndMoreCoinBuff();
        }
    }

    /// <summary>
    /// 结束加倍金币获取效果
    /// </summary>
    private void EndMoreCoinBuff()
    {
        isMoreCoin = false;
        moreCoinBuffTimer = 0;
        GameMgr.Instance.CoinBuff = 1;
        for (int i = 0; i < _curBuffList.Count; i++)
        {
            if (_curBuffList[i] == BuffType.moreCoin)
            {
                _curBuffList.Remove(BuffType.moreCoin);
            }
        }
    }

    /// <summary>
    /// 返回参数
    /// </summary>
    public List<BuffType> CurBuffMessage()
    {
        // Returns the list itself, so callers see later additions and removals, and any change
        // they make alters this player's list.
        return _curBuffList;
    }

    private void CleanAllBuff()
    {
        // Every End method runs unconditionally, so the end events are raised and CoinBuff is
        // reset to 1 even for buffs that were not active.
        EndAddFirePowerBuff();
        EndDoubleBulletBuff();
        EndWeakenVirusBuff();
        EndMoreCoinBuff();
    }

    public float GetBuffTime(BuffType type)
    {
        float inThisTime = 0;
        switch (type)
        {
            case BuffType.doubleBullet:
                inThisTime = doubleBulletTimer;
                break;
            case BuffType.addFirePower:
                inThisTime = addFirePowertimer;
                break;
            case BuffType.weakenVirus:
                inThisTime = weakenVirusBuffTimer;
                break;
            case BuffType.increaseVirus:
                inThisTime = increaseVirusTimer;
                break;
            case BuffType.moreCoin:
                inThisTime = moreCoinBuffTimer;
                break;
            default:
                break;
        }
        // Returns the share left of the 5-second buff time: 2.5 seconds left returns 0.5, and an
        // ended buff or an unlisted type returns 0.
        return inThisTime / 5;
    }

    /// <summary>
    /// 播放爆炸特效
    /// </summary>
    public void PlayExplosionEffect()
    {
        SoundSys.Instance.PlaySoundByType(SoundType.aircraftBroken, 1.0f, 1.0f);
        // Parented to the player root rather than the model, so the explosion stays visible when
        // flyMode is hidden just below.
        GameObject go = Instantiate(explosionEffectGo, transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        flyMode.SetActive(false);
    }

}
