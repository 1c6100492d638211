/*
 * A lazily created singleton that holds the player's upgrade state for bullet count, fire power
 * and gold value. It stores that state in PlayerPrefs as comma-separated integers and derives
 * costs and stats from the LevelUpConfig and GoldValueConfig held by Launch. LoadPlayerData must
 * run before any getter or level method, because the three level objects stay null until then.
 * Each method that changes state updates the object in memory and then calls SaveData, which
 * rewrites all three keys.
 */
using UnityEngine;

public class PlayerDataMgr
{

    private static PlayerDataMgr _instance;
    private AttributesConfig _attributesConfig;
    private LevelUpConfig _levelUpConfig;
    private GoldValueConfig _goldValueConfig;

    private GroupBulletLevel _curGroupBulletLevel;//当前火力玩家的相关火力信息
    private FirePowerLevel _curFirePowerLevel;//当前子弹玩家的相关火力信息
    private GoldValueLevel _curGoldValueLevel;//当前金币的等级信息

    /// <summary>
    /// Raised only after a bullet level-up succeeds, once the new state has been saved.
    /// </summary>
    public System.Action LevelUpGroupBulletLevelEvent;

    /// <summary>
    /// These key strings locate existing saves; changing them makes LoadPlayerData fall back to its
    /// defaults.
    /// </summary>
    private readonly string Key_CurMixGroupBulletLevel = "Key_CurMixGroupBulletLevel";
    private readonly string Key_CurMixFirePowerLevel = "Key_CurMixFirePowerLevel";
    private readonly string Key_CurGoldValusLevel = "Key_CurGoldValusLevel";

    /// <summary>
    /// Reads Launch.Instance, so the first access to Instance must come after Launch.Awake.
    /// </summary>
    public PlayerDataMgr()
    {
        _attributesConfig = AttributesConfig.Instance;
        _levelUpConfig = Launch.Instance._levelUpConfig;
        _goldValueConfig = Launch.Instance._goldValueConfig;
    }

    public static PlayerDataMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerDataMgr();
            }
            return _instance;
        }
    }

    //当前火力
    public PlayerDataMgr.GroupBulletLevel CurGroupBulletLevel
    {
        get { return _curGroupBulletLevel; }
    }
    
    //当前威力
    public PlayerDataMgr.FirePowerLevel CurFirePowerLevel
    {
        get { return _curFirePowerLevel; }

    }

    public PlayerDataMgr.GoldValueLevel CurGoldValueLevel
    {
        get { return _curGoldValueLevel; }
    }

    //加载玩家数据
    public void LoadPlayerData()
    {
        //加载子弹玩家的相关火力数据
        string CurMixGroupBulletLevelStr = PlayerPrefs.GetString(Key_CurMixGroupBulletLevel, "1,0,0");
        // The stored format is "level,progress,upNum", and the default "1,0,0" means level 1 with
        // no progress. RemoveEmptyEntries drops empty fields, so "1,,0" leaves only two parts. A
        // string with fewer than three parts, or a field that is not a number, throws here.
        string[] strs = CurMixGroupBulletLevelStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        _curGroupBulletLevel = new GroupBulletLevel(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));

        //加载玩家火力的相关火力数据
        string CurMixFirePowerLevelStr = PlayerPrefs.GetString(Key_CurMixFirePowerLevel, "1,0,0");
        string[] MixFirePowerStrs = CurMixFirePowerLevelStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        _curFirePowerLevel = new FirePowerLevel(int.Parse(MixFirePowerStrs[0]), int.Parse(MixFirePowerStrs[1]), int.Parse(MixFirePowerStrs[2]));

        //加载玩家金币相关的数据
        string CurMixGoldValueLevelStr = PlayerPrefs.GetString(Key_CurGoldValusLevel, "1,1");
        // The gold string is "valueLevel,earningLevel", and both default to 1.
        string[] GoldValueStrs = CurMixGoldValueLevelStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        _curGoldValueLevel = new GoldValueLevel(int.Parse(GoldValueStrs[0]), int.Parse(GoldValueStrs[1]));
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    private void SaveData()
    {
        // The field order must match the parsing in LoadPlayerData.
        string curMixGroupBulletLevelStr = string.Format("{0},{1},{2}", _curGroupBulletLevel.groupBulletLevel, _curGroupBulletLevel.groupBulletLevelProgress, _curGroupBulletLevel.groupBulletUpNum);
        PlayerPrefs.SetString(Key_CurMixGroupBulletLevel, curMixGroupBulletLevelStr);

        string curMixFirePowerLevelStr = string.Format("{0},{1},{2}", _curFirePowerLevel.firePowerLevel, _curFirePowerLevel.firePowerLevelProgress,_curFirePowerLevel.firePowerUpNum);
        PlayerPrefs.SetString(Key_CurMixFirePowerLevel, curMixFirePowerLevelStr);

        string curMixGoldValuesLevelStr = string.Format("{0},{1}", _curGoldValueLevel.goldValueLevel, _curGoldValueLevel.goldEarningLevel);
        PlayerPrefs.SetString(Key_CurGoldValusLevel, curMixGoldValuesLevelStr);
    }

    /// <summary>
    /// 得到当前子弹等级进度最大值
    /// </summary>
    public int GetCurMaxGroupBulletLevelProgress()
    {
        LevelUpInfo levelUpInfo = _levelUpConfig.GetLevelUpInfo(1);
        // The maximum grows linearly with level: totalInitialGold + (level − 1) × totalLevelAdd.
        // Values 10 and 5 at level 3 give 20. Config id 1 is used for bullets and id 2 for fire
        // power.
        int maxProgress = levelUpInfo.totalInitialGold + (_curGroupBulletLevel.groupBulletLevel - 1) * levelUpInfo.totalLevelAdd;
        return maxProgress;
    }

    /// <summary>
    /// 得到当前火力的等级进度最大值
    /// </summary>
    /// <returns></returns>
    public int GetCurMaxFirePowerLevelProgress()
    {
        LevelUpInfo levelUpInfo = _levelUpConfig.GetLevelUpInfo(2);
        // Same linear formula as for bullets, but read from config id 2.
        int maxProgress = levelUpInfo.totalInitialGold + (_curFirePowerLevel.firePowerLevel - 1) * levelUpInfo.totalLevelAdd;
        return maxProgress;
    }

    /// <summary>
    /// 等级进度增加(5点)(子弹)
    /// </summary>
    public void LevelUpCurGroupBulletLevelProgress()
    {
        // Progress that has reached the max gets no more.
        if (_curGroupBulletLevel.groupBulletLevelProgress >= GetCurMaxGroupBulletLevelProgress())
        {
            return;
        }

        // The check runs before adding, so progress can pass the maximum: from 10 with a maximum
        // of 12 it becomes 15.
        _curGroupBulletLevel.groupBulletLevelProgress = _curGroupBulletLevel.groupBulletLevelProgress + 5;
        _curGroupBulletLevel.groupBulletUpNum++;
        SaveData();
    }

    /// <summary>
    /// 升级（子弹）
    /// </summary>
    public void LevelUpGroupBulletLevel()
    {
        // A level at MaxGroupBulletNumLevel is refused, the same cap FullLevel reports.
        if (_curGroupBulletLevel.groupBulletLevel >= _attributesConfig.MaxGroupBulletNumLevel)
        {
            return;
        }
        // Progress and the upgrade count are reset, so the new level starts empty.
        _curGroupBulletLevel.groupBulletLevel = _curGroupBulletLevel.groupBulletLevel + 1;
        _curGroupBulletLevel.groupBulletLevelProgress = 0;
        _curGroupBulletLevel.groupBulletUpNum = 0;
        SaveData();

        // The event is raised only when it has subscribers.
        if (LevelUpGroupBulletLevelEvent != null)
            LevelUpGroupBulletLevelEvent();
    }

    /// <summary>
    /// 升级的开销(子弹)
    /// </summary>
    public int LevelUpGroupBulletGold()
    {
        LevelUpInfo levelUpInfo = _levelUpConfig.GetLevelUpInfo(1);

        float goldAddpercent = 1;

        // Starting from 1, the multiplier gains (initialGoldPercent + (i − 1) / levelSpan ×
        // goldAddPercent) / 100 for each earlier level i. With initialGold 100, initialGoldPercent
        // 20, goldAddPercent 10 and levelSpan 1, level 3 adds 0.2 and then 0.3, giving 1.5 and a
        // cost of 150. At level 1 the loop is skipped and the cost is initialGold.
        for (int i = 1; i < _curGroupBulletLevel.groupBulletLevel; i++)
        {
            goldAddpercent = goldAddpercent + ((levelUpInfo.initialGoldPercent + (i - 1) / levelUpInfo.levelSpan * levelUpInfo.goldAddPercent) / 100f);
        }
        // The cast truncates, so a cost of 149.9 becomes 149.
        int needCoinNum = (int)(levelUpInfo.initialGold * goldAddpercent);
        return needCoinNum;
    }

    /// <summary>
    /// 当前子弹的子弹个数(子弹)
    /// </summary>
    public int CurGroupBulletNum()
    {
        LevelUpInfo levelUpInfo = _levelUpConfig.GetLevelUpInfo(1);
        // Gives the same number as GetCurMaxGroupBulletLevelProgress.
        int bulletNum = levelUpInfo.totalInitialGold + (_curGroupBulletLevel.groupBulletLevel - 1) * levelUpInfo.totalLevelAdd;
        return bulletNum;
    }

    //////////////////////////////处理子弹火力///////////////////////////////////////////////////

    /// <summary>
    /// 进度等级增加(5点)(火力)
    /// </summary>
    public void LevelUpFirePowerLevelProgress()
    {
        if (_curFirePowerLevel.firePowerLevelProgress >= GetCurMaxFirePowerLevelProgress())
        {
            return;
        }

        _curFirePowerLevel.firePowerLevelProgress = _curFirePowerLevel.firePowerLevelProgress + 5;
        _curFirePowerLevel.firePowerUpNum++;
        SaveData();
    }

    /// <summary>
    /// 升级（火力）
    /// </summary>
    public void LevelUpFirePowerLevel()
    {
        // No level cap is checked and no event is raised here.
        _curFirePowerLevel.firePowerLevel = _curFirePowerLevel.firePowerLevel + 1;
        _curFirePowerLevel.firePowerLevelProgress = 0;
        _curFirePowerLevel.firePowerUpNum = 0;
        SaveData();
    }

    /// <summary>
    /// 升级的开销(火力)
    /// </summary>
    public int LevelUpFirePowerGold()
    {
        LevelUpInfo levelUpInfo = _levelUpConfig.GetLevelUpInfo(2);

        float goldAddpercent = 1;

        for (int i = 1; i <_curFirePowerLevel.firePowerLevel; i++)
        {
            goldAddpercent = goldAddpercent + ((levelUpInfo.initialGoldPercent + (i - 1) / levelUpInfo.levelSpan * levelUpInfo.goldAddPercent) / 100f);
        }
        int needCoinNum = (int)(levelUpInfo.initialGold * goldAddpercent);
        return needCoinNum;
    }

    /// <summary>
    /// 当前火力的子弹个数（火力）
    /// </summary>
    public int CurFirePowerNum()
    {
        LevelUpInfo levelUpInfo = _levelUpConfig.GetLevelUpInfo(2);

        int BulletNum = 0;
        // Adds an amount for every level from 1 up to the current one, so the total grows faster
        // than linearly. With totalInitialGold 2, totalLevelAdd 1 and levelSpan 1, level 3 gives 2
        // + 3 + 4 = 9.
        for (int i = 1; i < _curFirePowerLevel.firePowerLevel + 1; i++)
        {
            BulletNum += levelUpInfo.totalInitialGold + (i - 1) / levelUpInfo.levelSpan * levelUpInfo.totalLevelAdd;
        }
        return BulletNum;
    }


    /// <summary>
    /// 当前火力是否满级
    /// </summary>
    public bool FullLevel()
    {
        return _curGroupBulletLevel.groupBulletLevel >= _attributesConfig.MaxGroupBulletNumLevel;
    }

    /// <summary>
    /// 是否有足够的金币去升级
    /// </summary>
    public bool IsEnoughCoinLevelUp(out bool flag)
    {
        flag = false;
        // True when the coins cover either upgrade cost; the out parameter and the return value
        // always match.
        if (GoldMgr.Instance.GetCoin >= LevelUpFirePowerGold() || GoldMgr.Instance.GetCoin >= LevelUpGroupBulletGold())
        {
            flag = true;
        }
        return flag;
    }

    ////////////////////////////////处理金币开销升级///////////////////////////////////////////
    /// <summary>
    /// 升级价值等级信息id变化
    /// </summary>
    public void LevelUpGoldValueLV(int infoId)
    {
        // Ids other than 1 and 2 change nothing, but the data is still saved.
        if (infoId == 1)
        {
            _curGoldValueLevel.goldValueLevel++;
        }
        if (infoId == 2)
        {
            _curGoldValueLevel.goldEarningLevel++;
        }

        SaveData();
    }


    /// <summary>
    /// 得到升级need金币数量
    /// </summary>
    public int LevelUpGoldValueGold(int infoId)
    {
        GoldValueInfo goldInfo = _goldValueConfig.GetGoldValueInfo(infoId);
        int initialNum = goldInfo.expendIntialNum;

        float goldAddPercent = 1;

        if (infoId == 1)
        {
            // The cost multiplier is linear: 1 + expendGoldAdd × (level − 1) / 100. With
            // expendIntialNum 50, expendGoldAdd 20 and level 3, it is 1.4, so the cost is 70. For
            // other ids the multiplier stays 1.
            goldAddPercent = 1 + goldInfo.expendGoldAdd * (_curGoldValueLevel.goldValueLevel - 1) / 100f;
        }

        if (infoId == 2)
        {
            goldAddPercent = 1 + goldInfo.expendGoldAdd * (_curGoldValueLevel.goldEarningLevel - 1) / 100f;
        }

        int needNum = (int)(initialNum * goldAddPercent);

        return needNum;
    }

    /// <summary>
    /// 最新的价值数量
    /// </summary>
    public int GoldValueAddNum(int infoId)
    {
        GoldValueInfo goldInfo = _goldValueConfig.GetGoldValueInfo(infoId);
        int mixNum = 0;
        if (infoId == 1)
        {
            // At level 1 the extra is 0, so the result is just intialNum.
            mixNum = (_curGoldValueLevel.goldValueLevel - 1) * goldInfo.goldAdd;
        }

        if (infoId == 2)
        {
            mixNum = (_curGoldValueLevel.goldEarningLevel - 1) * goldInfo.goldAdd;
        }

        return goldInfo.intialNum + mixNum;
    }



    //////////////////////////////////////////////////////////////////////////
    #region 内部类
    /// <summary>
    /// 火力等级信息
    /// </summary>
    public class GroupBulletLevel
    {
        public int groupBulletLevel;//等级
        public int groupBulletLevelProgress;//等级进度
        public int groupBulletUpNum;//该级的子弹升级次数

        public GroupBulletLevel(int lv, int progress, int upNum)
        {
            this.groupBulletLevel = lv;
            this.groupBulletLevelProgress = progress;
            this.groupBulletUpNum = upNum;
        }
    }

    /// <summary>
    /// 子弹数量等级信息
    /// </summary>
    public class FirePowerLevel
    {
        public int firePowerLevel;//等级
        public int firePowerLevelProgress;//等级进度
        public int firePowerUpNum;//每个等级升级次数

        public FirePowerLevel(int lv, int progress, int upNum)
        {
            this.firePowerLevel = lv;
            this.firePowerLevelProgress = progress;
            this.firePowerUpNum = upNum;
        }
    }

    /// <summary>
    /// 货币价值等级信息
    /// </summary>
    public class GoldValueLevel
    {
        public int goldValueLevel;//价值等级

        public int goldEarningLevel;//货币收益等级

        public GoldValueLevel(int values, int earning)
        {
            this.goldValueLevel = values;
            this.goldEarningLevel = earning;
        }
    }
    #endregion
}
