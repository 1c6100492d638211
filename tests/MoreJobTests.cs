/*
 * Drives the game's dialogs, reward tip, debug reload key, tips panel and UI helpers through the
 * GameTest harness and checks what each one shows or changes. Program.Execute sends key commands,
 * Click calls a named handler on a named object, Shown and IsActive read the scene, and Run, Play
 * or Engine.Frame step the game between actions so that timed effects can be sampled.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of the dialogs, the tip, the debug key and the UI helpers.</summary>
public class MoreJobTests : GameTest
{
    [Fact]
    public void Exit_EscapeShowsTheQuitAdThenTheExitDialog()
    {
        Run(1);
        // The log is captured around the Escape key so the test can see that the quit ad was
        // reported before the exit dialog is checked.
        string log = Captured(() => Program.Execute("key Escape"));
        Assert.Contains("ad 6 shown", log);
        Assert.True(IsActive("ExitGame"));
        // Cancelling closes the dialog without requesting quit; Backspace is then sent, and the
        // test relies on it bringing the dialog back so OnSureHandle can be clicked.
        Click("ExitGame", "OnCancleHandle");
        Assert.False(IsActive("ExitGame"));
        Assert.False(Engine.quitRequested);
        Program.Execute("key Backspace");
        Click("ExitGame", "OnSureHandle");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void PassDlg_GoesToTheNextLevelOrBackToMain()
    {
        StartLevel();
        // The level is advanced once before the pass button, so the playing label is expected to
        // read 2 afterwards.
        SceneControl.Instance.AddCurLevel();
        UIMgr.Instance.ShowDlg(UIDlgId.PassDlg);
        Click("PassDlg", "Btn_OnPassLevelClick");
        Assert.False(IsActive("PassDlg"));
        Assert.Equal("2", Shown("sceneStart/UIMgr/Playing/_levelText_2"));
        Assert.True(SceneControl.Instance.isPlaying);
        Assert.Equal(Player.PlayerState.fire, Player.Instance.playerState);
        // After a tenth of a second the new level is expected to hold exactly one virus.
        Run(0.1f);
        Assert.Single(All<Virus>());

        // The same dialog is opened again to check the other button, which must leave the player
        // idle on the main window.
        UIMgr.Instance.ShowDlg(UIDlgId.PassDlg);
        Click("PassDlg", "Btn_BackMainWindow");
        Assert.True(IsActive("Main"));
        Assert.False(IsActive("PassDlg"));
        Assert.Equal(Player.PlayerState.idle, Player.Instance.playerState);
    }

    [Fact]
    public void RewardTip_ShowsTheDiamondsItIsGiven()
    {
        Run(1);
        // The 25 passed in Params is expected to appear inside the tip's text.
        UIMgr.Instance.ShowTip(UITipId.jewel, new Params.Params(25));
        Assert.Equal("获得25钻石！", Shown("sceneStart/UIMgr/jewel/_jewelText"));
        Click("jewel", "HandleOnClick");
        Assert.False(IsActive("jewel"));
    }

    [Fact]
    public void DebugReload_KeyBReloadsThePlayerData()
    {
        Run(1);
        // The pref is written after startup, so the manager still reports level 1 until the B key
        // reloads it and picks up the first field, 7.
        PlayerPrefs.SetString("Key_CurMixFirePowerLevel", "7,0,0");
        Assert.Equal(1, PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevel);
        Program.Execute("key B");
        Assert.Equal(7, PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevel);
    }

    [Fact]
    public void Tips_ARandomTipFromTheConfigEachTimeThePanelOpens()
    {
        StartLevel();
        // Skip(1) drops the header row, so every remaining line counts as one tip.
        string[] tips = System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Config", "TipsMessageConfig.tsv")).Skip(1).ToArray();
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 20; i++)
        {
            // Switching away and back reopens the panel each round; twenty rounds give the random
            // draw room to show more than one tip.
            UIMgr.Instance.ChangeWindow(UIWindowID.Main);
            UIMgr.Instance.ChangeWindow(UIWindowID.Playing);
            seen.Add(Shown("sceneStart/UIMgr/Playing/Tips/tipsText"));
        }
        Assert.Subset(new System.Collections.Generic.HashSet<string>(tips), seen);
        Assert.True(seen.Count > 1);
    }

    [Fact]
    public void UIHelpers_TweensReplayOnEnableAndTextSpacingSpacesGlyphs()
    {
        Run(1);
        Click("Main", "Btn_OnSetClick");
        Transform dialog = GameObject.Find("SettingDlg").transform;
        // The scale is sampled as a tween: 0.5 on open, 0.75 after 0.1 s, and 1 by 0.3 s.
        Assert.Equal(0.5f, dialog.localScale.x);
        Run(0.1f);
        Assert.Equal(0.75f, dialog.localScale.x, 2);
        Run(0.2f);
        Assert.Equal(1f, dialog.localScale.x);
        Click("SettingDlg", "Btn_OnExitClick");
        // Reopening the dialog must start the scale from 0.5 again, which shows that the tween
        // replays on enable.
        Click("Main", "Btn_OnSetClick");
        Assert.Equal(0.5f, dialog.localScale.x);
        Assert.Equal(800f, GameObject.Find("title").transform.localPosition.y);

        var stream = new System.Collections.Generic.List<UIVertex>();
        MainWindow.Instance._levelText.mesh.GetUIVertexStream(stream);
        // Three glyphs of six vertices each give 18 entries; indices 0, 6 and 12 are the first
        // vertex of each glyph, so a 12-unit step means even spacing, and index 16 lies 10 units
        // past the third glyph's left edge.
        Assert.Equal(3 * 6, stream.Count);
        Assert.Equal(new[] { 0f, 12f, 24f }, new[] { 0, 6, 12 }.Select(i => stream[i].position.x));
        Assert.Equal(34f, stream[16].position.x);
    }

    [Fact]
    public void UIHelpers_ParticlePulsesCameraShakesOnSplitsAndEasesTheVignette()
    {
        Run(1);
        ParticleSystem flame = All<ParticleSystem>().Single();
        var lifetimes = new System.Collections.Generic.List<float>();
        // Sixty frames are sampled so that the pulsing lifetime is caught at both 0.3 and 0.6.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            lifetimes.Add(flame.startLifetime);
        }
        Assert.Contains(0.3f, lifetimes);
        Assert.Contains(0.6f, lifetimes);

        Click("Main", "Btn_OnStartGameClick");
        // Starting the game eases the vignette from 7.12 toward 3: it is in between at 0.2 s and
        // at 3 by 0.5 s, and BackMainWindow eases it back to 7.12.
        var vignette = All<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().Single();
        Run(0.2f);
        Assert.True(vignette.intensity < 7.12f && vignette.intensity > 3f);
        Run(0.3f);
        Assert.Equal(3f, vignette.intensity);
        CameraBehavior.Instance.BackMainWindow();
        Run(0.5f);
        Assert.Equal(7.12f, vignette.intensity);

        Camera camera = Camera.main;
        // The camera rect must leave the origin within 10 seconds of play and come back to it
        // within 1 second after that.
        Assert.True(Play(() => camera.rect.x != 0 || camera.rect.y != 0, 10));
        Assert.True(Play(() => camera.rect.x == 0 && camera.rect.y == 0, 1));
    }

    [Fact]
    public void UIWindowMount_MountsWindowsAndSwitchesThemById()
    {
        Run(1);
        // The mount is created by the test; ChangeWindows with a prefab name is expected to create
        // Main under the mount and activate it.
        GameObject mountGo = new GameObject("UIWindowMount");
        UIWindowMount mount = mountGo.AddComponent<UIWindowMount>();
        UIWindowMount.ChangeWindows(UIWindowID.Main, "MainWindow");
        NewUIWindow main = All<NewUIWindow>().Single(w => w.transform.parent == mountGo.transform);
        Assert.Equal(UIWindowID.Main, main.window);
        Assert.True(main.gameObject.activeInHierarchy);
        NewUIWindow result = new GameObject("Result").AddComponent<NewUIWindow>();
        // Mounting an existing window reparents it under the mount.
        UIWindowMount.Mount(UIWindowID.Result, result);
        Assert.Equal(mountGo.transform, result.transform.parent);
        // Switching to the mounted Result window deactivates Main and activates Result.
        UIWindowMount.ChangeWindows(UIWindowID.Result, "");
        Assert.False(main.gameObject.activeSelf);
        Assert.True(result.gameObject.activeSelf);
    }
}
