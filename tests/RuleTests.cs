/*
 * Checks the rules that the jobs rely on: upgrade costs computed from saved levels, coin
 * abbreviation and comma-list parsing, the column order of config rows, the agreement between the
 * shipped stage tables, saved progress, virus splitting and waves, hit counting, ad event dispatch
 * and buff timing. Most tests write PlayerPrefs or call a manager directly, then read values back
 * from the manager, the prefs or the scene. The shipped-stage test cross-checks four config tables
 * through Launch.Instance, and the spawner tests count live Virus objects before and after each
 * break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Splits one tab-separated line into cells, in the shape the config Parse methods and reset
    /// take.
    /// </summary>
    static List<string> Row(string tabbed)
    {
        return tabbed.Split('\t').ToList();
    }

    [Fact]
    public void UpgradeCosts_GrowWithTheLevelAndItsSpan()
    {
        // The prefs are set before Run so that the manager reads these saved levels at startup.
        PlayerPrefs.SetString("Key_CurMixGroupBulletLevel", "3,0,0");
        PlayerPrefs.SetString("Key_CurMixFirePowerLevel", "12,0,0");
        PlayerPrefs.SetString("Key_CurGoldValusLevel", "4,2");
        Run(1);
        PlayerDataMgr data = PlayerDataMgr.Instance;
        Assert.Equal(60, data.LevelUpGroupBulletGold());
        Assert.Equal(107, data.LevelUpFirePowerGold());
        Assert.Equal(12, data.CurFirePowerNum());
        Assert.Equal(250, data.LevelUpGoldValueGold(1));
        Assert.Equal(300, data.LevelUpGoldValueGold(2));
        Assert.Equal(11, data.GoldValueAddNum(1));
        Assert.Equal(2, data.GoldValueAddNum(2));
        Assert.False(data.FullLevel());
        // Upgrading writes back only the first field, so "3,0,0" becomes "4,0,0".
        data.LevelUpGroupBulletLevel();
        Assert.Equal("4,0,0", PlayerPrefs.GetString("Key_CurMixGroupBulletLevel"));
    }

    [Fact]
    public void Common_AbbreviatesCoinsAndParsesCommaLists()
    {
        // Negative values become "0", values below 1000 stay whole, and larger ones keep one
        // decimal with a suffix: 1500 gives 1.5K, 2500000 gives 2.5M, and int.MaxValue
        // (2147483647) gives 2.1B.
        Assert.Equal("0", Common.NumberConversion(-5));
        Assert.Equal("999", Common.NumberConversion(999));
        Assert.Equal("1.5K", Common.NumberConversion(1500));
        Assert.Equal("2.5M", Common.NumberConversion(2500000));
        Assert.Equal("2.1B", Common.NumberConversion(int.MaxValue));
        // Spaces are trimmed and empty fields skipped, so "1, 2,,3" gives 1, 2, 3; a non-numeric
        // field throws FormatException.
        Assert.Equal(new[] { 1, 2, 3 }, Common.ParseCommaString("1, 2,,3"));
        Assert.Empty(Common.ParseCommaString(""));
        Assert.Throws<FormatException>(() => Common.ParseCommaString("1,a"));
    }

    [Fact]
    public void ConfigRows_ParseInTheirColumnOrderAndTheLaterRowWins()
    {
        // The cells are read in column order: index, name, group ids, a speed and interval pair,
        // an unasserted 0.3, the next-group condition of 2 and the per-wave buff counts.
        StageVirusInfo stage = StageVirusInfo.Parse(Row("4\tstage\t1, 2\t1.5, 0.8\t0.3\t2\t1,0"));
        Assert.Equal(1.5f, stage.virusSpeed.speed);
        Assert.Equal(0.8f, stage.virusSpeed.Interval);
        Assert.Equal(new[] { 1, 2 }, stage.virusGroupTypeIDs);
        Assert.Equal(new[] { 1, 0 }, stage.buffGroupNum);
        Assert.Equal(2, stage.nextGroupCondition);
        LevelUpInfo level = LevelUpInfo.Parse(Row("1\t2\t3\t4\t5\t6\t7"));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, new[] { level.index, level.initialGold, level.initialGoldPercent, level.goldAddPercent, level.levelSpan, level.totalInitialGold, level.totalLevelAdd });
        GoldValueInfo gold = GoldValueInfo.Parse(Row("1\t2\t3\t4\t5"));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { gold.index, gold.intialNum, gold.goldAdd, gold.expendIntialNum, gold.expendGoldAdd });
        VirusTypeInfo type = VirusTypeInfo.Parse(Row("2\tPurple\t紫色\t31"));
        Assert.Equal("Purple", type.obName);
        Assert.Equal(31, type.num);
        Assert.Equal(new[] { 3, 4 }, VirusGroupInfo.Parse(Row("1\t3,4")).virusTypes);
        // A two-cell row throws ArgumentOutOfRangeException because the parser indexes columns
        // that the list does not have.
        Assert.Throws<ArgumentOutOfRangeException>(() => GoldValueInfo.Parse(Row("1\t2")));

        var config = ScriptableObject.CreateInstance<VirusTypeConfig>();
        // Both rows have id 1, so after initDict the later Blue row replaces Red, and an id that
        // is absent gives null.
        config.reset(new List<List<string>> { Row("1\tRed\ta\t1"), Row("1\tBlue\tb\t2") });
        config.initDict();
        Assert.Equal("Blue", config.GetVirusTypeInfo(1).obName);
        Assert.Null(config.GetVirusTypeInfo(2));
        var tips = ScriptableObject.CreateInstance<TipsMessageConfig>();
        // Only the first cell of a tips row becomes the message.
        tips.reset(new List<List<string>> { Row("tip\tignored") });
        Assert.Equal("tip", tips.GetMsg());
    }

    [Fact]
    public void ShippedStages_CountsAgreeWithTheBreaksOfEachWave()
    {
        Launch launch = Launch.Instance;
        Assert.Equal(21, launch._stageVirusConfig.GetStageNum());
        for (int id = 1; id <= 21; id++)
        {
            ConfigStageInfo stage = launch._configStage.GetConfigStageInfo(id);
            StageVirusInfo info = launch._stageVirusConfig.GetStageInfo(id);
            // A virus whose model sits at index k of modeList is expected to account for 2^(6-k)-1
            // breaks, the size of a full binary split tree: index 5 gives 1, index 4 gives 3
            // (itself plus two children) and index 0 gives 63. Each wave sums this over its
            // viruses.
            var breaks = stage.list.Select(w => w.viruslistid.Sum(v =>
            {
                int prefab = launch._virusTypeListConfig.modeList.FindIndex(m => m.name == launch._virusTypeConfig.GetVirusTypeInfo(v).obName);
                return (1 << (6 - prefab)) - 1;
            })).ToList();
            // For every stage, the stored wave counts and total must match these sums, and each
            // wave's buff count must not exceed its breaks.
            Assert.Equal(breaks, stage.virusWaveNumList);
            Assert.Equal(breaks.Sum(), stage.virusTotalNum);
            Assert.Equal(breaks.Count, info.buffGroupNum.Count);
            Assert.All(breaks.Zip(info.buffGroupNum), p => Assert.True(p.Second <= p.First));
        }
    }

    [Fact]
    public void SavedProgress_LevelBestScoreAndGoldAreKept()
    {
        SceneControl scene = SceneControl.Instance;
        PlayerPrefs.SetInt("Key_curLevel", 4);
        // Passing true forces level 9; without the flag the saved level 4 is read, and AddCurLevel
        // then saves 5.
        scene.LoadingData(9, true);
        Assert.Equal(9, scene.CurLevel);
        scene.LoadingData(9);
        Assert.Equal(4, scene.CurLevel);
        scene.AddCurLevel();
        Assert.Equal(5, PlayerPrefs.GetInt("Key_curLevel"));
        scene.ReStartGame();
        // Scoring past the best raises historyMaxScore and saves it as a string.
        scene.AddScore(scene.historyMaxScore + 10);
        Assert.Equal(scene.historyMaxScore.ToString(), PlayerPrefs.GetString("Key_historyMaxScore"));

        PlayerPrefs.SetInt("Key_Gold", 40);
        GoldMgr.Instance.Init();
        // Spending 41 out of 40 is refused and leaves the balance at 40; spending exactly 40
        // succeeds, so adding 7 saves 7.
        Assert.False(GoldMgr.Instance.SpendGold(41));
        Assert.Equal(40, GoldMgr.Instance.GetCoin);
        Assert.True(GoldMgr.Instance.SpendGold(40));
        GoldMgr.Instance.AddGold(7);
        Assert.Equal(7, PlayerPrefs.GetInt("Key_Gold"));
    }

    [Fact]
    public void Spawner_SplitsIntoTwoSmallerAndYellowsPayTheCoinBuff()
    {
        StartLevel();
        VirusSpawner spawner = VirusSpawner.Instance;
        // Breaking a Red is expected to give two Purples moving in opposite x directions, and the
        // progress bar then reads 8/9.
        spawner.Spawner_broken(VirusType.Red, Vector3.zero);
        Virus[] purple = All<Virus>().Where(v => v._virusType == VirusType.Purple).ToArray();
        Assert.Equal(2, purple.Length);
        Assert.True(purple[0].GetComponent<Rigidbody>().velocity.x < 0 && purple[1].GetComponent<Rigidbody>().velocity.x > 0);
        Assert.Equal(8f / 9f, spawner.BarPercent(), 3);
        // With CoinBuff set to 2, one Yellow break is expected to raise the play coins to 10;
        // viruses remain alive, so the level is not done.
        GameMgr.Instance.CoinBuff = 2;
        spawner.Spawner_broken(VirusType.Yellow, Vector3.zero);
        Assert.Equal(10, SceneControl.Instance.PlayCoin);
        Assert.False(spawner.DestoryViruAndCheckIsDone());
    }

    [Fact]
    public void Hits_CountDownByTheFirePowerAndItsBuff()
    {
        PlayerPrefs.SetInt("Key_curLevel", 2);
        PlayerPrefs.SetString("Key_CurMixFirePowerLevel", "2,0,0");
        StartLevel();
        Virus virus = All<Virus>().Single();
        int count = int.Parse(virus.textMesh.text);
        // The starting count is random within 7 to 12; each hit at fire-power level 2 takes off 2,
        // and after StartAddFirepower the next hit takes off 4 (count-2 to count-6).
        Assert.InRange(count, 7, 12);
        Assert.True(Play(() => virus.textMesh.text != count.ToString(), 5));
        Assert.Equal((count - 2).ToString(), virus.textMesh.text);
        Player.Instance.StartAddFirepower();
        Assert.True(Play(() => virus.textMesh.text != (count - 2).ToString(), 5));
        Assert.Equal((count - 6).ToString(), virus.textMesh.text);
    }

    [Fact]
    public void Spawner_TheNextWaveComesWhenFewEnoughAreAlive()
    {
        StartLevel();
        VirusSpawner spawner = VirusSpawner.Instance;
        spawner.Spawner_broken(VirusType.Green, Vector3.zero);
        Assert.Single(All<Virus>(), v => v._virusType == VirusType.Green);
        // The Yellow break is expected to bring the next wave, which leaves three Greens alive.
        spawner.Spawner_broken(VirusType.Yellow, Vector3.zero);
        Assert.Equal(3, All<Virus>().Count(v => v._virusType == VirusType.Green));
        Assert.False(spawner.DestoryViruAndCheckIsDone());
    }

    [Fact]
    public void Spawner_LevelsPastTheLastStageReplayOneOfTheLast21()
    {
        // Level 30 is past the 21 stages, yet the label still shows 30; the drawn stage is found
        // by reference equality of its wave list.
        PlayerPrefs.SetInt("Key_curLevel", 30);
        StartLevel();
        Assert.Equal("30", Shown("sceneStart/UIMgr/Playing/_levelText_2"));
        Assert.Single(All<Virus>());

        // Later waves follow the threshold of the stage that was drawn at the start.
        VirusSpawner spawner = VirusSpawner.Instance;
        int stage = Enumerable.Range(1, 21).Single(i => Launch.Instance._configStage.GetConfigStageInfo(i).list == spawner.virusGroups);
        int condition = Launch.Instance._stageVirusConfig.GetStageInfo(stage).nextGroupCondition;
        // live follows the expected number of alive viruses: a Red break adds a net one (two
        // children replace it) and a Yellow break removes one. A wave counts as fired when more
        // viruses appear than the break's own children, and it must fire exactly when live is at
        // or below the condition and waves remain; live then grows by that wave's size.
        int live = 1, waves = 1;
        foreach (VirusType type in new[] { VirusType.Red, VirusType.Red, VirusType.Yellow, VirusType.Red, VirusType.Yellow, VirusType.Yellow })
        {
            int before = All<Virus>().Length;
            spawner.Spawner_broken(type, Vector3.zero);
            live += type == VirusType.Red ? 1 : -1;
            bool fired = All<Virus>().Length - before > (type == VirusType.Red ? 2 : 0);
            Assert.Equal(live <= condition && waves < spawner.virusGroups.Count, fired);
            if (fired)
                live += spawner.virusGroups[waves++].viruslistid.Count;
        }
    }

    [Fact]
    public void AdAnswers_ReachOnlyTheHandlerOfTheirEvent()
    {
        Run(1);
        var got = new List<string>();
        EventDictionary<EventCode, bool> events = AdControl.Instance.eventDic;
        // Registering null for Revive must not drop the handler already registered for it.
        events.RegistEvent(EventCode.Revive, ok => got.Add("revive " + ok));
        events.RegistEvent(EventCode.ResultThirdAward, ok => got.Add("third " + ok));
        events.RegistEvent(EventCode.Revive, null);
        AdControl.Instance.ShowAd(AdLocation.Revive);
        AdControl.Instance.ShowAd(AdLocation.Quit);
        AdControl.Instance.AndroidCallBack("3,0");
        AdControl.Instance.AndroidCallBack("9,1");
        // The expected list shows that each callback reaches only the handler of its own event.
        Assert.Equal(new[] { "revive True", "third False" }, got);

        Action<bool> first = ok => got.Add("first");
        // The single registration replaces the earlier Revive handler, and ExecuteAndRemove runs
        // it once and clears it, so the later Execute adds nothing; a register followed by a
        // remove leaves nothing either.
        events.RegistEventSingle(EventCode.Revive, first);
        events.ExecuteAndRemove(EventCode.Revive, true);
        events.Execute(EventCode.Revive, true);
        events.RegistEvent(EventCode.Revive, first);
        events.RemoveEvent(EventCode.Revive, first);
        events.Execute(EventCode.Revive, true);
        Assert.Equal(new[] { "revive True", "third False", "first" }, got);
        // A non-numeric code in the callback string throws FormatException.
        Assert.Throws<FormatException>(() => AdControl.Instance.AndroidCallBack("x,1"));

        Assert.Contains("vibrate 30 ms", Captured(() => AndroidUtil.Instance.OnVibrate(30)));
    }

    [Fact]
    public void DailyEarnings_AClockSetBackAccruesNothing()
    {
        // The last earning time is saved five hours ahead of now, so the earnings must show 0 and
        // claiming must not open the gold tip.
        PlayerPrefs.SetString("Key_GoldEaringDayValue", DateTime.Now.AddHours(5).ToString());
        Run(1);
        Assert.Equal("0", Shown("sceneStart/UIMgr/Main/FreeGoldShow/_curGoldNumText"));
        Click("FreeGoldShow", "Btn_OnFreeGoldGetClick");
        Assert.False(IsActive("getGoldTipGo"));
    }

    [Fact]
    public void Revive_SkipThenReturnGoesBackToTheMainWindow()
    {
        StartLevel();
        // Moving a virus onto the player and stepping one frame opens the revive dialog; returning
        // from it skips the revive, and after 1.1 s the result window's button is clicked.
        All<Virus>().First().transform.position = Player.Instance.transform.position;
        Engine.Frame();
        Click("ReviveDlg", "Btn_OnReturnClick");
        Run(1.1f);
        Click("Result", "Btn_OnReturnMainClick");
        Assert.True(IsActive("Main"));
        Assert.False(IsActive("Result"));
        Assert.Equal(Player.PlayerState.idle, Player.Instance.playerState);
    }

    [Fact]
    public void Buffs_TwoCoinPickupsEndWithTheBuff()
    {
        StartLevel();
        Grab();
        Vector3 p = Player.Instance.transform.position;
        // Two coin pickups 0.2 s apart must leave one buff entry, which is gone 6 s later; bullets
        // fired after that show the cyan effect and not the yellow one.
        for (int i = 0; i < 2; i++)
        {
            UnityEngine.Object.Instantiate(VirusSpawner.Instance.buffs[(int)BuffType.moreCoin], p, Quaternion.identity);
            Run(0.2f);
        }
        Assert.Single(Player.Instance.CurBuffMessage());
        Run(6);
        Assert.Empty(Player.Instance.CurBuffMessage());
        Run(0.4f);
        Bullet last = All<Bullet>().Last();
        Assert.True(last.ps_cyan.activeSelf);
        Assert.False(last.ps_yellow.activeSelf);
    }

    [Fact]
    public void BulletGroup_AnEvenGroupIsCentredOnThePlane()
    {
        // At group level 21 two bullets are expected, and their targets are spaced 0.4 apart and
        // centred on the fire origin (±0.2); after 0.5 s their positions are centred there as
        // well.
        PlayerPrefs.SetString("Key_CurMixGroupBulletLevel", "21,0,0");
        StartLevel();
        Grab();
        Bullet[] group = All<Bullet>();
        Assert.Equal(2, group.Length);
        float x = Player.Instance.fireOrgPos.position.x;
        Assert.Equal(x, group.Average(b => b.targetPos.x), 3);
        Assert.Equal(0.4f, Math.Abs(group[0].targetPos.x - group[1].targetPos.x), 3);
        Run(0.5f);
        Assert.Equal(x, All<Bullet>().Take(2).Average(b => b.transform.position.x), 3);
    }
}
