using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, each from the example's start.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Path prefix of the main window's texts, as Shown expects: the object path, then ": " and the
    /// text.
    /// </summary>
    const string Main = "sceneStart/UIMgr/Main/";

    [Fact]
    public void Boot_LoadsSavedProgressAndShowsTheMainWindow()
    {
        // Seeded before the first Run, so the values are already in place when the main window is
        // first shown.
        PlayerPrefs.SetInt("Key_curLevel", 3);
        PlayerPrefs.SetInt("Key_Gold", 1500);
        PlayerPrefs.SetString("Key_CurMixGroupBulletLevel", "4,5,1");
        Run(1);
        Assert.True(IsActive("sceneStart"));
        Assert.Equal("第3关", Shown(Main + "_levelText"));
        // For level 3, the three-slot level strip reads 2, 3, 4.
        Assert.Equal(new[] { "2", "3", "4" }, new[] { "_levelText_1", "_levelText_2", "_levelText_3" }.Select(t => Shown(Main + t)));
        // 1500 gold is abbreviated to one decimal with K, while amounts under a thousand (see "50"
        // later) are shown as they are.
        Assert.Equal("1.5K", Shown(Main + "_jewelText"));
        // The first number of the saved triple is the level of the bullet group.
        Assert.Equal(4, PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel);
        Assert.Equal(7.12f, All<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>()[0].intensity);
    }

    [Fact]
    public void MainWindow_PanelsOpenAndCloseAndTheHintSpawnsOnceASecond()
    {
        // With 60 gold one upgrade costing 50 can be paid, so the first button shows its up marker
        // and the third does not.
        PlayerPrefs.SetInt("Key_Gold", 60);
        Run(1);
        MainWindow main = MainWindow.Instance;
        Assert.True(main._buttonImageList[0].upGo.activeSelf);
        Assert.False(main._buttonImageList[2].upGo.activeSelf);
        Click("Main", "Btn_OnPlaneFireSetClick");
        Assert.True(IsActive("setMessageGo"));
        Click("Main", "Btn_OnInputBlankClick");
        Assert.False(IsActive("setMessageGo"));
        Click("Main", "Btn_OnGoldValueSetClick");
        Assert.True(IsActive("goldValueSetMessageGo"));
        Click("Main", "Btn_OnInputBlankClick");
        Assert.False(IsActive("goldValueSetMessageGo"));

        // Two clicks within the same frame leave a single hint.
        Click("Main", "Btn_OnSubPlantSetClick");
        Click("Main", "Btn_OnSubPlantSetClick");
        Assert.Single(All<Text>(), t => t.name == "hint(Clone)");
        // More than a second later another click still leaves exactly one hint under
        // hintParentTrans.
        Run(1.1f);
        Click("Main", "Btn_OnSubPlantSetClick");
        Assert.Single(All<Text>(), t => t.name == "hint(Clone)");
        Assert.Equal(main.hintParentTrans, All<Text>().Single(t => t.name == "hint(Clone)").transform.parent);
    }

    [Fact]
    public void FireRateUpgrade_PaysWithEnoughGoldOnlyAndStopsAtFullLevel()
    {
        PlayerPrefs.SetInt("Key_Gold", 80);
        Run(1);
        // 80 gold covers the 50 that the first fire-rate upgrade costs.
        Assert.True(PlayerDataMgr.Instance.IsEnoughCoinLevelUp(out _));
        Click("Main", "Btn_OnPlaneFireSetClick");
        Click("setMessageGo", "Btn_OnAddShootVelocityClick");
        Assert.Equal("2,0,0", PlayerPrefs.GetString("Key_CurMixGroupBulletLevel"));
        // 80 - 50 = 30 gold is left and saved; 30 is too little for the next upgrade, so the check
        // below turns false.
        Assert.Equal(30, PlayerPrefs.GetInt("Key_Gold"));
        Assert.False(PlayerDataMgr.Instance.IsEnoughCoinLevelUp(out _));
        Assert.Equal("(LV2)", Shown(Main + "setMessageGo/ShootVelocity/_levelText"));
        // This second click cannot be paid, so both the level and the gold stay unchanged.
        Click("setMessageGo", "Btn_OnAddShootVelocityClick");
        Assert.Equal(2, PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel);
        Assert.Equal(30, GoldMgr.Instance.GetCoin);

        // Seeds the top level and a large balance, so that only the level cap can refuse the next
        // upgrade.
        PlayerPrefs.SetString("Key_CurMixGroupBulletLevel", "200,0,0");
        GoldMgr.Instance.AddGold(1000000);
        Program.Execute("key B");
        Click("setMessageGo", "Btn_OnAddShootVelocityClick");
        Assert.Equal(200, PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel);
        // 30 + 1000000 = 1000030: nothing was charged at level 200.
        Assert.Equal(1000030, GoldMgr.Instance.GetCoin);
    }

    [Fact]
    public void FirePowerUpgrade_PaysWithEnoughGoldOnly()
    {
        // The fire-power upgrade has the same cost, 50, and the same refusal at 30 gold.
        PlayerPrefs.SetInt("Key_Gold", 80);
        Run(1);
        Click("Main", "Btn_OnPlaneFireSetClick");
        Click("setMessageGo", "Btn_OnAddShootFireClick");
        Assert.Equal("2,0,0", PlayerPrefs.GetString("Key_CurMixFirePowerLevel"));
        Assert.Equal(30, GoldMgr.Instance.GetCoin);
        // The fire-power count shows the new level, 2.
        Assert.Equal("2", Shown(Main + "setMessageGo/ShootFire/_numText"));
        Click("setMessageGo", "Btn_OnAddShootFireClick");
        Assert.Equal(2, PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevel);
        Assert.Equal(30, GoldMgr.Instance.GetCoin);
    }

    [Fact]
    public void GoldUpgrades_CoinValueAndDailyEarningPayWithEnoughGoldOnly()
    {
        // 350 gold pays for one coin-value upgrade and one earning upgrade, which cost 300
        // together, and leaves 50 for the refused clicks.
        PlayerPrefs.SetInt("Key_Gold", 350);
        Run(1);
        Click("Main", "Btn_OnGoldValueSetClick");
        Click("goldValueSetMessageGo", "Btn_OnLevelUpGoldValueClick");
        // The saved pair is coin-value level, then earning level; "2,1" means only the first has
        // risen.
        Assert.Equal("2,1", PlayerPrefs.GetString("Key_CurGoldValusLevel"));
        Assert.Equal("7", Shown(Main + "goldValueSetMessageGo/_goldValueCoin"));
        Click("goldValueSetMessageGo", "Btn_OnLevelUpGoldEarningClick");
        Assert.Equal("2,2", PlayerPrefs.GetString("Key_CurGoldValusLevel"));
        Assert.Equal(50, GoldMgr.Instance.GetCoin);
        // With 50 gold left, both upgrades are refused and the pair stays "2,2".
        Click("goldValueSetMessageGo", "Btn_OnLevelUpGoldValueClick");
        Click("goldValueSetMessageGo", "Btn_OnLevelUpGoldEarningClick");
        Assert.Equal("2,2", PlayerPrefs.GetString("Key_CurGoldValusLevel"));
        Assert.Equal(50, GoldMgr.Instance.GetCoin);
        Assert.Equal("50", Shown(Main + "_jewelText"));
    }

    [Fact]
    public void DailyEarnings_AccrueAndAreClaimedOnceOrTripled()
    {
        // The earning start is set one hour back, which gives 360 gold accrued and 23:00 remaining
        // of the day.
        PlayerPrefs.SetString("Key_GoldEaringDayValue", DateTime.Now.AddHours(-1).ToString());
        Run(1);
        Assert.Equal("360", Shown(Main + "FreeGoldShow/_curGoldNumText"));
        Assert.Equal("23:00", Shown(Main + "FreeGoldShow/_totalTimeText"));
        // 360 an hour is 0.1 gold a second, so ten more seconds add exactly one, to 361.
        Run(10);
        Assert.Equal("361", Shown(Main + "FreeGoldShow/_curGoldNumText"));
        Click("FreeGoldShow", "Btn_OnFreeGoldGetClick");
        Assert.Equal("日常收益可领取361", Shown(Main + "FreeGoldShow/getGoldTipGo/goldTipText"));
        // A single claim pays the 361 into the saved gold, starts six coin flights and resets the
        // counter to 0.
        Click("FreeGoldShow", "Btn_OnOnceGetGoldClick");
        Run(1);
        Assert.Equal(361, PlayerPrefs.GetInt("Key_Gold"));
        Assert.Equal(6, All<BezierMove>().Length);
        Assert.Equal("0", Shown(Main + "FreeGoldShow/_curGoldNumText"));
        // With nothing accrued, the claim button no longer opens the tip.
        Click("FreeGoldShow", "Btn_OnFreeGoldGetClick");
        Assert.False(IsActive("getGoldTipGo"));
    }

    [Fact]
    public void DailyEarnings_AreCappedAtADayAndTripledThroughAnAd()
    {
        // Two days back is more than a day, so accrual is capped at 24 h × 360 = 8640, shown as
        // 8.6K, with 00:00 left.
        PlayerPrefs.SetString("Key_GoldEaringDayValue", DateTime.Now.AddDays(-2).ToString());
        Run(1);
        Assert.Equal("8.6K", Shown(Main + "FreeGoldShow/_curGoldNumText"));
        Assert.Equal("00:00", Shown(Main + "FreeGoldShow/_totalTimeText"));
        // At the cap ten more seconds add nothing.
        Run(10);
        Assert.Equal("8.6K", Shown(Main + "FreeGoldShow/_curGoldNumText"));
        Click("FreeGoldShow", "BtnOnThreeGetGoldClick");
        Run(1);
        Assert.Equal(3 * 8640, GoldMgr.Instance.GetCoin);
        Assert.Equal("24:00", Shown(Main + "FreeGoldShow/_totalTimeText"));
    }

    [Fact]
    public void Settings_SwitchVibrateAndVoiceAndSaveThem()
    {
        Run(1);
        Click("Main", "Btn_OnSetClick");
        Assert.True(IsActive("SettingDlg"));
        Click("SettingDlg", "OnVibrateSwitchClick");
        Click("SettingDlg", "OnVoiceSwitchClick");
        // The default 1 makes a missing key read as on, so each 0 proves the off state was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("Key_VibrateStatus", 1));
        // The voice switch turns off both the music key and the sound-effect key.
        Assert.Equal(0, PlayerPrefs.GetInt("Key_BGMusicStatus", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Key_SoundEffectStatus", 1));
        Assert.False(SoundSys.Instance._BG.activeSelf);
        // The switch knob slides to x = -35.6 when off.
        Assert.Equal(-35.6f, All<SwitchUI>()[0]._buttenImage.transform.localPosition.x);
        Click("SettingDlg", "OnVoiceSwitchClick");
        Assert.True(SoundSys.Instance._BG.activeSelf);
        Click("SettingDlg", "Btn_OnExitClick");
        Assert.False(IsActive("SettingDlg"));
        // With vibration off nothing reaches the plug-in, whose Vibrate would print a line to the
        // console.
        Assert.Equal("", Captured(() => AndroidUtil.Instance.OnVibrate(30)));
    }

    [Fact]
    public void PlayLevel_WavesFallHitsCountDownSplitAndYellowsGiveCoins()
    {
        // Starting a level hides Main and shows Playing with a single green virus that shows 2 and
        // is falling.
        StartLevel();
        Assert.True(IsActive("Playing"));
        Assert.False(IsActive("Main"));
        Virus green = All<Virus>().Single();
        Assert.Equal(VirusType.Green, green._virusType);
        Assert.Equal("2", green.textMesh.text);
        Assert.Equal("Green", green.viruMode.GetComponent<MeshRenderer>().material.name);
        Assert.True(green.GetComponent<Rigidbody>().velocity.y < 0);

        // Play drags the plane under the lowest virus while firing; one hit lowers the green virus
        // to 1 and turns its material yellow.
        Assert.True(Play(() => green.textMesh.text != "2", 5));
        Assert.Equal("1", green.textMesh.text);
        Assert.Equal("Yellow", green.viruMode.GetComponent<MeshRenderer>().material.name);
        Assert.True(All<Bullet>().Length > 0);
        // The plane followed the virus to the left, which shows the drag moves it.
        Assert.True(Player.Instance.transform.position.x < -1);

        // Destroying the green virus splits it into two yellow ones, and the progress fill reads
        // 89%.
        Assert.True(Play(() => !green, 5));
        Assert.Equal(2, All<Virus>().Count(v => v._virusType == VirusType.Yellow));
        Assert.Equal("89%", Shown("sceneStart/UIMgr/Playing/fillText"));

        Assert.True(Play(() => SceneControl.Instance.PlayCoin > 0, 20));
        // Each destroyed yellow virus pays 5 coins: with one yellow left, 5 × (2 - 1) = 5.
        Assert.Equal(5 * (2 - All<Virus>().Count(v => v._virusType == VirusType.Yellow)), SceneControl.Instance.PlayCoin);
        Run(0.4f);
        // Destroyed viruses also give at least three gem images within 0.4 s.
        Assert.True(All<Image>().Count(i => i.name == "gem(Clone)") >= 3);

        // Play goes on until a later wave brings two green viruses.
        Assert.True(Play(() => All<Virus>().Count(v => v._virusType == VirusType.Green) == 2, 20));
    }

    [Fact]
    public void Walls_KeepVirusesInPlay()
    {
        StartLevel();
        Virus virus = All<Virus>().Single();
        // A virus past the left wall is sent right at virusSpeed and downward at half that speed.
        virus.transform.position = new Vector3(-8.5f, 0, 0);
        Engine.Frame();
        Vector3 v = virus.GetComponent<Rigidbody>().velocity;
        Assert.Equal(VirusSpawner.Instance.virusSpeed, v.x, 3);
        Assert.Equal(-0.5f * VirusSpawner.Instance.virusSpeed, v.y, 3);
        // A virus that falls below the bottom reappears near y = 15; the check is rounded to whole
        // units.
        virus.transform.position = new Vector3(2, -15.5f, 0);
        Engine.Frame();
        Assert.Equal(15, virus.transform.position.y, 0);
    }

    [Fact]
    public void Pause_LiftingSlowsVirusesStopsFireAndPressingResumes()
    {
        StartLevel();
        Grab();
        Run(0.5f);
        Virus virus = All<Virus>().Single();
        Vector3 moving = virus.GetComponent<Rigidbody>().velocity;
        // Lifting the finger cuts the virus's fall speed to a tenth and opens the pause dialog.
        Input.Release();
        Engine.Frame();
        Assert.Equal(moving.y * 0.1f, virus.GetComponent<Rigidbody>().velocity.y, 3);
        Assert.True(IsActive("PauseDlg"));
        // By 2.5 s later every bullet has gone, since no new ones are fired while paused.
        Run(2.5f);
        Assert.Empty(All<Bullet>());
        Click("PauseDlg", "ClickHandle");
        Assert.False(IsActive("PauseDlg"));
        // Closing the dialog and pressing again gives back the full fall speed, and firing resumes
        // within 0.5 s.
        Grab();
        Assert.Equal(moving.y, virus.GetComponent<Rigidbody>().velocity.y, 3);
        Run(0.5f);
        Assert.NotEmpty(All<Bullet>());
    }

    static GameObject DropBuff(BuffType type, float x, float y)
    {
        // The buffs array is indexed by the BuffType value, so its order has to follow the enum.
        return UnityEngine.Object.Instantiate(VirusSpawner.Instance.buffs[(int)type], new Vector3(x, y, 0), Quaternion.identity);
    }

    [Fact]
    public void Buffs_PickedUpOnContactLastFiveSeconds()
    {
        StartLevel();
        Grab();
        Vector3 p = Player.Instance.transform.position;
        Rigidbody virus = All<Virus>().Single().GetComponent<Rigidbody>();
        float fall = virus.velocity.y;
        // All four buffs land on the plane and are picked up within one frame.
        DropBuff(BuffType.moreCoin, p.x, p.y);
        DropBuff(BuffType.weakenVirus, p.x, p.y);
        DropBuff(BuffType.doubleBullet, p.x, p.y);
        DropBuff(BuffType.addFirePower, p.x, p.y);
        Engine.Frame();
        Assert.Empty(All<BuffTrigger>());
        Assert.Equal(2, GameMgr.Instance.CoinBuff);
        // weakenVirus sets velocityPercent to 0.2, which scales the virus's current fall to a
        // fifth.
        Assert.Equal(0.2f, VirusSpawner.Instance.velocityPercent);
        Assert.Equal(fall * 0.2f, virus.velocity.y, 3);
        Assert.Equal(4, All<BuffShow>().Length);
        Run(0.4f);
        // Takes the newest bullet group: doubleBullet and addFirePower together give four bullets,
        // each with the orange effect active.
        Bullet[] group = All<Bullet>().Where(b => b.transform.parent.name == "groupBullet").GroupBy(b => b.transform.parent).Last().ToArray();
        Assert.Equal(4, group.Length);
        Assert.All(group, b => Assert.True(b.ps_orange.activeSelf));

        // Five seconds later every buff has ended: coin buff 1, speed 1, and no icons or buff
        // messages.
        Run(5);
        Assert.Equal(1, GameMgr.Instance.CoinBuff);
        Assert.Equal(1, VirusSpawner.Instance.velocityPercent);
        Assert.Empty(All<BuffShow>());
        Assert.Empty(Player.Instance.CurBuffMessage());

        // Lifting the finger pauses the game first, so before is the slowed paused speed.
        Input.Release();
        Engine.Frame();
        float before = virus.velocity.y;
        // increaseVirus doubles the current fall and shows one icon; after 5.1 s the speed is back
        // to before.
        DropBuff(BuffType.increaseVirus, p.x, p.y);
        Engine.Frame();
        Assert.Equal(before * 2, virus.velocity.y, 3);
        Assert.Equal(BuffType.increaseVirus, All<BuffShow>().Single()._type);
        Run(5.1f);
        Assert.Equal(before, virus.velocity.y, 3);
    }

    [Fact]
    public void Buffs_AnUntakenPickupFlashesAndGoesAfterFifteenSeconds()
    {
        Run(1);
        // Dropped without starting a level and held still, so it stays in place and nothing picks
        // it up.
        GameObject buff = DropBuff(BuffType.moreCoin, 5, 0);
        buff.GetComponent<Rigidbody>().velocity = Vector3.zero;
        MeshRenderer mesh = buff.GetComponent<BuffTrigger>()._buffModeGo.GetComponent<MeshRenderer>();
        bool hidden = false;
        // 420 frames is 14 s: the model must stay visible for the first 11 s (330 frames) and be
        // hidden at some frame after that.
        for (int i = 0; i < 30 * 14; i++)
        {
            Engine.Frame();
            hidden |= !mesh.enabled;
            Assert.True(i >= 30 * 11 || mesh.enabled);
        }
        Assert.True(hidden);
        Assert.True(buff);
        // Still alive at 14 s and gone by 15.1 s.
        Run(1.1f);
        Assert.False(buff);
    }

    [Fact]
    public void LevelPass_SavesTheNextLevelAndShowsTheResultASecondLater()
    {
        StartLevel();
        // Buffs vanish once taken, so every frame's buffs are gathered into a set to count all the
        // drops.
        var dropped = new System.Collections.Generic.HashSet<BuffTrigger>();
        Assert.True(Play(() =>
        {
            dropped.UnionWith(All<BuffTrigger>());
            return PlayerPrefs.GetInt("Key_curLevel") == 2;
        }));
        Assert.Equal(Player.PlayerState.passLevel, Player.Instance.playerState);
        // Clearing the first level drops one or two buffs.
        Assert.InRange(dropped.Count, 1, 2);
        // The result window appears between 0.9 s and 1.1 s after the pass.
        Run(0.9f);
        Assert.False(IsActive("Result"));
        Run(0.2f);
        Assert.True(IsActive("Result"));
        // Clearing the whole level earns 30 coins.
        Assert.Equal(30, SceneControl.Instance.PlayCoin);
    }

    [Fact]
    public void Death_RevivesThriceThenGoesStraightToTheResult()
    {
        StartLevel();
        // Three deaths each open the revive dialog; a revive gives a few seconds of invincibility.
        for (int death = 1; death <= 3; death++)
        {
            Virus virus = All<Virus>().First();
            virus.transform.position = Player.Instance.transform.position;
            Engine.Frame();
            Assert.True(IsActive("ReviveDlg"));
            Assert.Equal(Player.PlayerState.die, Player.Instance.playerState);
            Run(1);
            // The revive countdown fill is below 0.7 after one second.
            Assert.True(All<Image>().Single(i => i.name == "_reviveOOImage").fillAmount < 0.7f);
            Click("ReviveDlg", "Btn_OnReviveClick");
            Assert.False(IsActive("ReviveDlg"));
            Assert.True(Player.Instance.InvincibleState);
            // The virus touches the plane again during invincibility, and the plane keeps firing.
            virus.transform.position = Player.Instance.transform.position + Vector3.up * 3;
            Engine.Frame();
            virus.transform.position = Player.Instance.transform.position;
            Engine.Frame();
            virus.transform.position = new Vector3(8, 12, 0);
            Assert.Equal(Player.PlayerState.fire, Player.Instance.playerState);
            Assert.True(SceneControl.Instance.isPlaying);
            Run(3);
            Assert.False(Player.Instance.InvincibleState);
            // Moves every virus far away, so no death happens before the next one is caused.
            foreach (Virus v in All<Virus>())
                v.transform.position = new Vector3(8, 12, 0);
        }
        // The fourth death skips the revive dialog: explosion, result window, and every virus is
        // removed.
        All<Virus>().First().transform.position = Player.Instance.transform.position;
        Engine.Frame();
        Assert.False(IsActive("ReviveDlg"));
        Assert.True(IsActive("Result"));
        Assert.True(IsActive("explosionEffect(Clone)"));
        Assert.Empty(All<Virus>());
    }

    [Fact]
    public void Death_SkippingOrTimingOutExplodesAndShowsTheResult()
    {
        StartLevel();
        All<Virus>().First().transform.position = Player.Instance.transform.position;
        Engine.Frame();
        // Declining the revive hides the plane model, plays the explosion and shows the result
        // about a second later.
        Click("ReviveDlg", "Btn_OnReturnClick");
        Assert.False(Player.Instance.flyMode.activeSelf);
        Assert.True(IsActive("explosionEffect(Clone)"));
        Run(1.1f);
        Assert.True(IsActive("Result"));
        Assert.Empty(All<Virus>());

        // Starts a second level from the result window, to check the revive timeout.
        Click("Result", "Btn_OnRestartClick");
        Click("Main", "Btn_OnStartGameClick");
        Run(0.1f);
        All<Virus>().First().transform.position = Player.Instance.transform.position;
        Engine.Frame();
        // Left alone, the revive dialog is still open at 3.5 s and has given way to the result by
        // 4.1 s.
        Run(3.5f);
        Assert.True(IsActive("ReviveDlg"));
        Run(0.6f);
        Assert.True(IsActive("Result"));
    }

    [Fact]
    public void Result_TriplesCoinsThroughAnAdAndReturnsWithTheCoinFlight()
    {
        StartLevel();
        Assert.True(Play(() => IsActive("Result")));
        const string Result = "sceneStart/UIMgr/Result/";
        // After clearing the level the result shows 100%, the 30 coins, and 90 = 3 × 30 for the ad
        // claim.
        Assert.Equal("100%已清除", Shown(Result + "_percentText"));
        Assert.Equal("x30", Shown(Result + "_jewelText"));
        Assert.Equal("90", Shown(Result + "threeGetGo/threeGetText"));
        Assert.Equal("3", Shown(Result + "_levelText_3"));
        Assert.False(IsActive("luckyButtonGo"));
        Click("Result", "Btn_OnThreeGetGodClick");
        Assert.Equal(90, PlayerPrefs.GetInt("Key_Gold"));
        Assert.True(IsActive("Main"));
        // The ad claim saves 90 gold, returns to Main and starts three coin flights, which move by
        // 0.5 s and are gone by 1.6 s.
        Assert.Equal(3, All<BezierMove>().Length);
        Vector3 start = All<BezierMove>()[0].transform.localPosition;
        Run(0.5f);
        Assert.NotEqual(start, All<BezierMove>()[0].transform.localPosition);
        Run(1.1f);
        Assert.Empty(All<BezierMove>());
    }

    [Fact]
    public void Result_AfterFiveCoinResultsTheLuckySpinMultipliesTheCoins()
    {
        // Seeded at 4, so this coin result is the fifth and offers the lucky spin instead of the
        // triple claim.
        PlayerPrefs.SetInt("Key_LuckyAwardTimes", 4);
        StartLevel();
        Assert.True(Play(() => IsActive("Result")));
        Assert.False(IsActive("threeGetGo"));
        Click("Result", "Btn_OnLuckyWindowShowClick");
        LuckyPanal lucky = All<LuckyPanal>().Single();
        Click("luckyPanelGo", "StartAction");
        // While the wheel spins, the close click is ignored and the panel stays open.
        Click("luckyPanelGo", "Btn_OnHideSelfClick");
        Assert.True(IsActive("luckyPanelGo"));
        Run(15);
        Assert.True(IsActive("Main"));
        // The multiplier is read without its first character, so for example "x3" gives 3.
        int multiple = int.Parse(lucky.multipleText.text.Substring(1));
        Assert.Contains(lucky.cells, c => c.blink.activeSelf && c.multipleText.text == lucky.multipleText.text);
        // The coins are multiplied, 30 × multiple, and the counter of coin results starts again
        // from 0.
        Assert.Equal(30 * multiple, PlayerPrefs.GetInt("Key_Gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("Key_LuckyAwardTimes"));
    }
}
