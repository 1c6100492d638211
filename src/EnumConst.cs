/// <summary>
/// Values follow on from 1, so Revive is 2, ResultThirdAward 3 and ResultLuckyTurnTable 4;
/// inserting a member shifts every later code.
/// </summary>
public enum EventCode  {
    DateGoldEarning = 1,     //每日金币收入
    Revive,                 //复活
    ResultThirdAward,       //广告三倍奖励
    ResultLuckyTurnTable,   //结算转盘事件
}
/// <summary>
/// 发射的类型
/// </summary>
public enum FireSetType
{
    ShootVelocity,//发射速度
    ShootFire,//发射子弹
}

public enum LoopStyle
{
    Once,//单次
    Loop,//循环
    PingPong//来回
}

/// <summary>
/// 声效的类型
/// </summary>
public enum SoundType
{
    /// <summary>
    /// 死亡
    /// </summary>
    die,
    /// <summary>
    /// 发射
    /// </summary>
    fire ,
    /// <summary>
    /// 击中
    /// </summary>
    hit ,
    /// <summary>
    /// 破碎
    /// </summary>
    broken,
    /// <summary>
    /// 食用金币
    /// </summary>
    eatCoin ,
    /// <summary>
    /// 吃到道具
    /// </summary>
    eatBuff ,
    /// <summary>
    /// 战机破碎
    /// </summary>
    aircraftBroken,
    /// <summary>
    /// 升级
    /// </summary>
    levelUp
    
}
/// <summary>
/// 病毒状态
/// </summary>
public enum VirusState{
    /// <summary>
    /// 病毒击中状态
    /// </summary>
    Binghit,
    /// <summary>
    /// 虚弱
    /// </summary>
    weak,
    /// <summary>
    /// 增加
    /// </summary>
    increase,
    /// <summary>
    /// 正常
    /// </summary>
    normal,
    /// <summary>
    /// 睡眠
    /// </summary>
    sleep
}
/// <summary>
/// Members take 0 to 5 in order, so reordering changes the number any stored or serialized colour
/// maps to.
/// </summary>
public enum VirusType
{
    /// <summary>
    /// 红
    /// </summary>
    Red,
    /// <summary>
    /// 紫色
    /// </summary>
    Purple,
    /// <summary>
    /// 蓝色
    /// </summary>
    Blue,
    /// <summary>
    /// 蓝绿
    /// </summary>
    BlueGreen,
    /// <summary>
    /// 绿色
    /// </summary>
    Green,
    /// <summary>
    /// 黄色
    /// </summary>
    Yellow
}
/// <summary>
/// None is pinned to 0 so a default or unset field means no window; the rest count up from 1.
/// </summary>
public enum  UIWindowID
{
    None=0,//none为0
    Main,
    Result,
    Playing,
    Revive,
    
}
/// <summary>
/// None at 0 stands for no dialog, so ResultDlg is 1 and new dialogs belong at the end.
/// </summary>
public enum UIDlgId
{
    None=0,//none为0
    ResultDlg,
    SkinDlag,
    ExitGame,
    PassDlg,
    ReviveDlg,
    PauseDlg,
    SettingDlg,

}
/// <summary>
/// None at 0 means no tip is shown; buy is 1, through doubleAward at 4.
/// </summary>
public enum UITipId
{
    None=0,
    buy,
    jewel,
    freeJewel,
    doubleAward
    

}
/// <summary>
/// buff的类型
/// </summary>
public enum BuffType
{
    doubleBullet,//双倍子弹
    addFirePower,//增加火力
    weakenVirus,//削弱病毒
    increaseVirus,//病毒加速
    moreCoin,//双倍金币
}
/// <summary>
/// 边界的方向
/// </summary>
public enum BoundaryType
{
    Left,
    Right,
    Top,
    Down,
}
/// <summary>
/// 背景音乐的类型
/// </summary>
public enum BgMusicType
{
    main,//主界面
    play,//游戏中
}
/// <summary>
/// The number goes to the Android side; the rewarded ones come back as the EventCode of the same
/// number, so DateGoldEarning to ResultLuckyTurnTable keep 1 to 4.
/// </summary>
public enum AdLocation
{
    DateGoldEarning = 1,//每日金币收入
    Revive,//复活
    ResultThirdAward,//结算三倍奖励
    ResultLuckyTurnTable,//结算转盘
    Result,//结算插屏
    Quit,//退出
    PlayingBanner,//游戏中banner
    QuitPlayBanner,//退出游戏banner
}
/// <summary>
/// 主界面的三个设置按钮
/// </summary>
public enum ButtonSetType
{
    PlaneFire,//火力设置
    SubPlane,//辅机设置
    GoldValue,//金币收益设置
}
public enum EaseType
{
    linear,
}
