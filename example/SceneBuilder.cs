// Does Unity's part for the game: builds in code the scene that the scene file would hold, with
// blank placeholder art, and loads the config data from src/Config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class SceneBuilder
{
    /// <summary>
    /// These two sprites are shared by every lit/hint pair in the UI: buttons, upgrade panels and
    /// switches.
    /// </summary>
    static readonly Sprite lightSprite = new Sprite { name = "light" };
    static readonly Sprite hintSprite = new Sprite { name = "hint" };
    /// <summary>
    /// Straight 0-to-1 curve, used for the title tween, the title parameters and the settings pop.
    /// </summary>
    static readonly AnimationCurve linear = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    /// <summary>
    /// The object is parented before its own active flag is set. A child left active under an
    /// inactive parent still stays off in the hierarchy until that parent is switched on.
    /// </summary>
    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Position is set after parenting, so x and y are local to the parent.
    /// </summary>
    static GameObject Go(string name, GameObject parent, float x, float y)
    {
        GameObject go = Go(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Text Txt(GameObject parent, string name, string text = "")
    {
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(GameObject parent, string name)
    {
        return Go(name, parent).AddComponent<Image>();
    }

    static MeshRenderer Mesh(GameObject parent, string name)
    {
        return Go(name, parent).AddComponent<MeshRenderer>();
    }

    /// <summary>A trigger box, deep in z so that depth never keeps two things apart.</summary>
    static void Box(GameObject go, float x, float y, int layer, bool body)
    {
        go.layer = layer;
        go.AddComponent<Collider>().size = new Vector3(x, y, 20);
        if (body)
            go.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Each effect prefab carries a DieTimer with SecondsToDie set to the given seconds.
    /// </summary>
    static GameObject Effect(GameObject parent, string name, float seconds)
    {
        GameObject go = Go(name, parent);
        go.AddComponent<DieTimer>().SecondsToDie = seconds;
        return go;
    }

    /// <summary>
    /// An empty named clip at full volume. The name is the only thing that tells the clips apart.
    /// </summary>
    static AudioClipStruct Clip(string name)
    {
        return new AudioClipStruct { clip = new AudioClip { name = name }, volume = 1 };
    }

    /// <summary>
    /// Reads folder/&lt;type name&gt;.tsv, for example Config/VirusTypeConfig.tsv. The first line
    /// is skipped as a header, empty lines are dropped, and each other line becomes one row of
    /// tab-separated cells. reset takes the rows before initDict builds the lookups from them, so
    /// the order matters. A missing file throws from File.ReadAllLines.
    /// </summary>
    static T Config<T>(string folder) where T : AbstractConfig, new()
    {
        var rows = new List<List<string>>();
        string[] lines = File.ReadAllLines(Path.Combine(folder, typeof(T).Name + ".tsv"));
        for (int i = 1; i < lines.Length; i++)
            if (lines[i].Length > 0)
                rows.Add(new List<string>(lines[i].Split('\t')));
        T config = ScriptableObject.CreateInstance<T>();
        config.reset(rows);
        config.initDict();
        return config;
    }

    public static void Build()
    {
        // The default config folder is "Config" beside the running program.
        Build(Path.Combine(AppContext.BaseDirectory, "Config"));
    }

    public static void Build(string configFolder)
    {
        // Launch sits at the root, outside the inactive start scene, and all its config fields are
        // filled here before the scene it switches on is built.
        GameObject launchGo = Go("Launch", null);
        Launch launch = launchGo.AddComponent<Launch>();
        launch._virusTypeConfig = Config<VirusTypeConfig>(configFolder);
        launch._virusGroupType = Config<VirusGroupType>(configFolder);
        launch._stageVirusConfig = Config<StageVirusConfig>(configFolder);
        launch._levelUpConfig = Config<LevelUpConfig>(configFolder);
        launch._TipsMessageConfig = Config<TipsMessageConfig>(configFolder);
        launch._goldValueConfig = Config<GoldValueConfig>(configFolder);
        launch._configStage = ScriptableObject.CreateInstance<ConfigStage>();
        // IncludeFields makes System.Text.Json fill public fields as well as properties of
        // ConfigStageInfo.
        launch._configStage.UpdateConfigStageInfo(JsonSerializer.Deserialize<List<ConfigStageInfo>>(
            File.ReadAllText(Path.Combine(configFolder, "ConfigStage.json")), new JsonSerializerOptions { IncludeFields = true }));

        // Prefabs: the root is inactive, so the originals never wake and their copies do.
        GameObject prefabs = Go("Prefabs", null, false);
        // One hit effect prefab is shared by every virus type, and one broken effect is handed to
        // each as a one-element array.
        GameObject hitEffect = Effect(prefabs, "hitEffect", 0.5f);
        GameObject brokenEffect = Effect(prefabs, "brokenEffect", 1f);
        var viruses = new List<GameObject>();
        // One prefab is made per VirusType value, in enum order and named after the value. The
        // same list feeds both the list config and the spawner, so index i means the same prefab
        // in both.
        foreach (VirusType type in Enum.GetValues(typeof(VirusType)))
        {
            GameObject go = Go(type.ToString(), prefabs);
            Box(go, 1, 1, Layer.Virus, true);
            Virus v = go.AddComponent<Virus>();
            v._virusType = type;
            v.viruMode = Mesh(go, "viruMode").gameObject;
            v.sphereMode = Mesh(go, "sphereMode").gameObject;
            v.textMesh = Go("textMesh", go).AddComponent<TextMesh>();
            v.hitTf = Go("hitTf", go).transform;
            v.hitEffect = hitEffect;
            v.brokenEffect = new[] { brokenEffect };
            viruses.Add(go);
        }
        launch._virusTypeListConfig = ScriptableObject.CreateInstance<VirusTypeListConfig>();
        launch._virusTypeListConfig.modeList = viruses;

        // Narrow box, 0.3 wide and 1 tall, on the bullet layer with a body.
        GameObject bulletGo = Go("bullet", prefabs);
        Box(bulletGo, 0.3f, 1, Layer.bullet, true);
        bulletGo.AddComponent<TrailRenderer>().materials = new[] { new Material { name = "trail" } };
        Bullet bullet = bulletGo.AddComponent<Bullet>();
        bullet._addFirePowerMT = new Material { name = "addFirePower" };
        bullet._moreCoinMT = new Material { name = "moreCoin" };
        // The four colour children are plain empty objects.
        bullet.ps_cyan = Go("ps_cyan", bulletGo);
        bullet.ps_red = Go("ps_red", bulletGo);
        bullet.ps_yellow = Go("ps_yellow", bulletGo);
        bullet.ps_orange = Go("ps_orange", bulletGo);

        var buffs = new List<GameObject>();
        // One pickup prefab is made per BuffType value, each with a 1.5 by 1.5 box on the Buff
        // layer and a body.
        foreach (BuffType type in Enum.GetValues(typeof(BuffType)))
        {
            GameObject go = Go(type.ToString(), prefabs);
            Box(go, 1.5f, 1.5f, Layer.Buff, true);
            BuffTrigger b = go.AddComponent<BuffTrigger>();
            b.BuffType = type;
            b._sphereGo = Mesh(go, "_sphereGo").gameObject;
            b._buffModeGo = Mesh(go, "_buffModeGo").gameObject;
            buffs.Add(go);
        }

        // The gem prefab is the flying reward of the play window and lives 1.5 seconds.
        GameObject gem = Effect(prefabs, "gem", 1.5f);
        gem.AddComponent<RectTransform>();
        gem.AddComponent<Image>();
        GameObject jewel = Effect(prefabs, "jewel", 1.5f);
        jewel.AddComponent<Image>();
        // The jewel moves along a curve to (-400, 850) with skew (300, 400), over 1 second,
        // through 30 points. The same prefab serves the main window and the free gold display.
        BezierMove bezier = jewel.AddComponent<BezierMove>();
        bezier.to = new Vector3(-400, 850, 0);
        bezier.skewing = new Vector3(300, 400, 0);
        bezier.time = 1;
        bezier.pointCount = 30;
        // The hint prefab shows one fixed text and lives 1 second.
        GameObject hint = Effect(prefabs, "hint", 1f);
        hint.AddComponent<Text>().text = "敬请期待";
        GameObject reviveEffect = Effect(prefabs, "reviveEffect", 3f);
        GameObject explosionEffect = Effect(prefabs, "explosionEffect", 1f);
        GameObject mainWindowPrefab = Go("MainWindow", prefabs);
        mainWindowPrefab.AddComponent<NewUIWindow>().window = UIWindowID.Main;
        // Registered under the path that NewUIWindow.Create builds: "prefab/UI/" plus
        // "MainWindow". This copy is separate from the in-scene Main window built in BuildUI.
        Resources.Register("prefab/UI/MainWindow", mainWindowPrefab);

        // The start scene, switched on by Launch once the data has loaded.
        GameObject scene = Go("sceneStart", null, false);
        launch.sceneStart = scene;

        GameObject soundGo = Go("SoundSys", scene);
        // The sound object carries one AudioSource itself, and its child _BG carries a second one,
        // handed over as _bgAudioSource.
        SoundSys sound = soundGo.AddComponent<SoundSys>();
        soundGo.AddComponent<AudioSource>();
        sound.dieClip = Clip("die");
        sound.shootClip = Clip("shoot");
        sound.hitClip = Clip("hit");
        sound.brokenClip = Clip("broken");
        sound.coinClip = Clip("coin");
        sound.eatBuff = Clip("eatBuff");
        sound.aircraftBroken = Clip("aircraftBroken");
        sound.levelUp = Clip("levelUp");
        sound.mainbgm = Clip("mainbgm");
        sound.playbgm = Clip("playbgm");
        sound._BG = Go("_BG", soundGo);
        sound._bgAudioSource = sound._BG.AddComponent<AudioSource>();

        // The ad control gets no fields set here.
        Go("AdControl", scene).AddComponent<AdControl>();

        GameObject cameraGo = Go("Camera", scene);
        // Camera sits 10 units back on z, facing the z 0 plane where everything else is placed.
        cameraGo.transform.localPosition = new Vector3(0, 0, -10);
        Camera camera = cameraGo.AddComponent<Camera>();
        cameraGo.AddComponent<AudioListener>();
        cameraGo.AddComponent<VignetteAndChromaticAberration>().intensity = 7.12f;
        cameraGo.AddComponent<CameraBehavior>().camera = camera;

        GameObject playerGo = Go("Player", scene);
        // The player has a 1.5 by 1.5 box on the player layer and no body.
        Box(playerGo, 1.5f, 1.5f, Layer.player, false);
        Player player = playerGo.AddComponent<Player>();
        // The start point is a child of the scene, not of the player, so it stays at (0, -10)
        // while the player moves.
        player.startTrans = Go("startTrans", scene, 0, -10).transform;
        player.flyMode = Go("flyMode", playerGo);
        player.flyMode.AddComponent<Animation>();
        GameObject flame = Go("flame", player.flyMode);
        // The flame starts at a 0.5 lifetime, and PlayerParticle is set to go from 0.3 to 0.6.
        flame.AddComponent<ParticleSystem>().startLifetime = 0.5f;
        PlayerParticle particle = flame.AddComponent<PlayerParticle>();
        particle._formLifeTime = 0.3f;
        particle._toLifeTime = 0.6f;
        // The firing point is 1 unit above the player's centre.
        player.fireOrgPos = Go("fireOrgPos", playerGo, 0, 1).transform;
        player.reviveEffectGo = reviveEffect;
        player.explosionEffectGo = explosionEffect;
        player.camera = camera;
        // The player gets the bullet prefab, not a copy.
        player.bullet = bulletGo;

        GameObject spawnerGo = Go("VirusSpawner", scene);
        VirusSpawner spawner = spawnerGo.AddComponent<VirusSpawner>();
        spawner.virusPrefabs = viruses.ToArray();
        spawner.buffs = buffs.ToArray();
        spawner.virusRootPos = Go("virusRootPos", spawnerGo).transform;
        // Spawn point at y 14, two units below the top wall's inner edge at 16.
        spawner.virusSpawnerPos = Go("virusSpawnerPos", spawnerGo, 0, 14).transform;
        var materials = new List<VirusMaterial>();
        foreach (VirusType type in Enum.GetValues(typeof(VirusType)))
            materials.Add(new VirusMaterial { _virusType = type, sphereMaterial = new Material { name = type + "Sphere" }, virusMaterial = new Material { name = type.ToString() } });
        spawner._virusMaterials = materials.ToArray();
        Go("GameMgr", scene).AddComponent<GameMgr>()._VirusSpawner = spawner;

        // Walls 1 thick at x ±9.5 and y ±16.5 leave an open field from -9 to 9 across and from -16
        // to 16 up. They use layer 0 and have no body.
        Wall(scene, BoundaryType.Left, -9.5f, 0, 1, 40);
        Wall(scene, BoundaryType.Right, 9.5f, 0, 1, 40);
        Wall(scene, BoundaryType.Top, 0, 16.5f, 40, 1);
        Wall(scene, BoundaryType.Down, 0, -16.5f, 40, 1);

        BuildUI(scene, launch, gem, jewel, hint);
    }

    static void Wall(GameObject scene, BoundaryType type, float x, float y, float width, float height)
    {
        // The name is the boundary type plus "Wall", for example "LeftWall".
        GameObject wall = Go(type + "Wall", scene, x, y);
        Box(wall, width, height, 0, false);
        wall.AddComponent<BoundaryTrigger>().type = type;
    }

    static NewUIWindow Window(GameObject parent, string name, UIWindowID id)
    {
        // Windows and dialogs are created inactive. AbstractUIWindow.Show later switches them on.
        NewUIWindow w = Go(name, parent, false).AddComponent<NewUIWindow>();
        w.window = id;
        return w;
    }

    static NewUIDlg Dlg(GameObject parent, string name, UIDlgId id)
    {
        NewUIDlg d = Go(name, parent, false).AddComponent<NewUIDlg>();
        d.dlg = id;
        return d;
    }

    static void BuildUI(GameObject scene, Launch launch, GameObject gem, GameObject jewel, GameObject hint)
    {
        // UIMgr stays active inside the scene, while every window and dialog under it starts off.
        GameObject uiGo = Go("UIMgr", scene);
        UIMgr ui = uiGo.AddComponent<UIMgr>();

        NewUIWindow mainW = Window(uiGo, "Main", UIWindowID.Main);
        GameObject mainGo = mainW.gameObject;
        MainWindow main = mainGo.AddComponent<MainWindow>();
        main._levelText = Txt(mainGo, "_levelText");
        // Only the first level text gets extra letter spacing, set to 2.
        main._levelText.gameObject.AddComponent<TextSpacing>()._textSpacing = 2;
        main._levelText_1 = Txt(mainGo, "_levelText_1");
        main._levelText_2 = Txt(mainGo, "_levelText_2");
        main._levelText_3 = Txt(mainGo, "_levelText_3");
        main._jewelText = Txt(mainGo, "_jewelText");
        GameObject title = Go("title", mainGo);
        // The title tween runs from y 1000 to 800 along the linear curve. titleParam targets the
        // same 800.
        UITweenPosition titleTween = title.AddComponent<UITweenPosition>();
        titleTween.from = new Vector3(0, 1000, 0);
        titleTween.to = new Vector3(0, 800, 0);
        titleTween.animationCurve = linear;
        main.titleParam = new TweenerParam { targetGo = title, curve = linear, targetPos = titleTween.to };
        main._inputGo = Go("_inputGo", mainGo);
        main._buttonImageList = new List<ButtonImageControl>();
        // One button image per ButtonSetType value, named like "<type>Button", each with its own
        // upGo child and the two shared sprites.
        foreach (ButtonSetType type in Enum.GetValues(typeof(ButtonSetType)))
        {
            Image button = Img(mainGo, type + "Button");
            main._buttonImageList.Add(new ButtonImageControl { type = type, btnImage = button, lightSprite = lightSprite, hintSprite = hintSprite, upGo = Go("upGo", button.gameObject) });
        }
        main.hintParentTrans = Go("hintParentTrans", mainGo).transform;
        main.hintPrefab = hint;
        main.coinPos = Go("coinPos", mainGo).transform;
        // Three entries that all point to the same jewel prefab.
        main.jewelPrefabs = new[] { jewel, jewel, jewel };

        // The upgrade panel, its sub panel and the gold panel all start inactive.
        main.setMessageGo = Go("setMessageGo", mainGo, false);
        PlaneSetMessage plane = main.setMessageGo.AddComponent<PlaneSetMessage>();
        plane._lightingSprite = lightSprite;
        plane._hintSprite = hintSprite;
        plane._fullLevelGo = Go("_fullLevelGo", main.setMessageGo);
        var fireSet = new List<FireSetBarMessage>();
        // One bar per FireSetType value, each holding its own texts and images as children named
        // after the fields.
        foreach (FireSetType type in Enum.GetValues(typeof(FireSetType)))
        {
            GameObject bar = Go(type.ToString(), main.setMessageGo);
            fireSet.Add(new FireSetBarMessage
            {
                fireSetType = type, _levelText = Txt(bar, "_levelText"), _barImage = Img(bar, "_barImage"),
                _percentText = Txt(bar, "_percentText"), _jewelNumText = Txt(bar, "_jewelNumText"),
                _anniuGo = Img(bar, "_anniuGo"), _numText = Txt(bar, "_numText"),
            });
        }
        plane.fireSet = fireSet.ToArray();
        main.subPlaneSetMessageGo = Go("subPlaneSetMessageGo", mainGo, false);
        main.subPlaneSetMessageGo.AddComponent<SubPlaneSetMessage>();
        main.goldValueSetMessageGo = Go("goldValueSetMessageGo", mainGo, false);
        GameObject goldGo = main.goldValueSetMessageGo;
        GoldSetMessage gold = goldGo.AddComponent<GoldSetMessage>();
        gold._goldValueLevel = Txt(goldGo, "_goldValueLevel");
        gold._goldValueCoin = Txt(goldGo, "_goldValueCoin");
        gold._goldValueExpend = Txt(goldGo, "_goldValueExpend");
        gold._goldValueImage = Img(goldGo, "_goldValueImage");
        gold._goldEarningLevel = Txt(goldGo, "_goldEarningLevel");
        gold._goldEarningCoin = Txt(goldGo, "_goldEarningCoin");
        gold._goldEarningExpend = Txt(goldGo, "_goldEarningExpend");
        gold._goldEarningImage = Img(goldGo, "_goldEarningImage");
        gold._lightingSprite = lightSprite;
        gold._hintSprite = hintSprite;

        // The free gold display is active, but its tip starts off.
        GameObject freeGo = Go("FreeGoldShow", mainGo);
        FreeGoldShow free = freeGo.AddComponent<FreeGoldShow>();
        free._fillImage = Img(freeGo, "_fillImage");
        free._circleFillImage = Img(freeGo, "_circleFillImage");
        free._curGoldNumText = Txt(freeGo, "_curGoldNumText");
        free._totalTimeText = Txt(freeGo, "_totalTimeText");
        free.getGoldTipGo = Go("getGoldTipGo", freeGo, false);
        free.goldTipText = Txt(free.getGoldTipGo, "goldTipText");
        free.coinPos = Go("coinPos", freeGo).transform;
        free.jewelPre = jewel;

        NewUIWindow playW = Window(uiGo, "Playing", UIWindowID.Playing);
        GameObject playGo = playW.gameObject;
        PlayWindow play = playGo.AddComponent<PlayWindow>();
        play._curJewelText = Txt(playGo, "_curJewelText");
        play._levelGo = Go("_levelGo", playGo);
        // The first level text sits under _levelGo, and the other two sit directly under the
        // window. ResultWindow repeats this layout.
        play._levelText_1 = Txt(play._levelGo, "_levelText_1");
        play._levelText_2 = Txt(playGo, "_levelText_2");
        play._levelText_3 = Txt(playGo, "_levelText_3");
        play.fillImage = Img(playGo, "fillImage");
        play.fillText = Txt(playGo, "fillText");
        play.jewelPrefab = gem;
        GameObject target = Go("targetTrans", playGo);
        play.targetTrans = target.AddComponent<RectTransform>();
        // The fly-to target is anchored at (-450, 900).
        play.targetTrans.anchoredPosition = new Vector2(-450, 900);
        play.partentTrans = Go("partentTrans", playGo).transform;
        play._buffList = new List<GameObject>();
        // One buff icon per BuffType value, named like "<type>Icon", starting inactive.
        foreach (BuffType type in Enum.GetValues(typeof(BuffType)))
        {
            GameObject icon = Go(type + "Icon", playGo, false);
            BuffShow show = icon.AddComponent<BuffShow>();
            show._type = type;
            show._fillImage = Img(icon, "_fillImage");
            play._buffList.Add(icon);
        }
        GameObject tipsGo = Go("Tips", playGo);
        tipsGo.AddComponent<Tips>().tipsText = Txt(tipsGo, "tipsText");

        NewUIWindow resultW = Window(uiGo, "Result", UIWindowID.Result);
        GameObject resultGo = resultW.gameObject;
        ResultWindow result = resultGo.AddComponent<ResultWindow>();
        result._jewelText = Txt(resultGo, "_jewelText");
        result._levelGo = Go("_levelGo", resultGo);
        result._levelText_1 = Txt(result._levelGo, "_levelText_1");
        result._levelText_2 = Txt(resultGo, "_levelText_2");
        result._levelText_3 = Txt(resultGo, "_levelText_3");
        result._percentText = Txt(resultGo, "_percentText");
        result.threeGetGo = Go("threeGetGo", resultGo);
        result.threeGetText = Txt(result.threeGetGo, "threeGetText");
        result.luckyButtonGo = Go("luckyButtonGo", resultGo);
        result.barImage = Img(resultGo, "barImage");
        result.adPanelGo = Go("adPanelGo", resultGo);
        // The lucky panel starts inactive, so its texts stay out of Program.Texts until the panel
        // is shown.
        result.luckyPanelGo = Go("luckyPanelGo", resultGo, false);
        GameObject luckyGo = result.luckyPanelGo;
        LuckyPanal lucky = luckyGo.AddComponent<LuckyPanal>();
        lucky.multipleText = Txt(luckyGo, "multipleText", "x1");
        lucky.jewelGo = Go("jewelGo", luckyGo);
        lucky.questionGo = Go("questionGo", luckyGo);
        lucky.freeButtonGo = Go("freeButtonGo", luckyGo);
        lucky.result = result;
        lucky.cells = new List<Cell>();
        // Six cells in this fixed order of multiples, each with an inactive blink child. All are
        // named "cell", so their text paths look the same.
        foreach (string multiple in new[] { "x2", "x3", "x2", "x5", "x2", "x4" })
        {
            Cell cell = Go("cell", luckyGo).AddComponent<Cell>();
            cell.blink = Go("blink", cell.gameObject, false);
            cell.multipleText = Txt(cell.gameObject, "multipleText", multiple);
            lucky.cells.Add(cell);
        }

        NewUIDlg reviveD = Dlg(uiGo, "ReviveDlg", UIDlgId.ReviveDlg);
        GameObject reviveGo = reviveD.gameObject;
        ReviveWindow revive = reviveGo.AddComponent<ReviveWindow>();
        revive._levelText_1 = Txt(reviveGo, "_levelText_1");
        revive._levelText_2 = Txt(reviveGo, "_levelText_2");
        revive._levelText_3 = Txt(reviveGo, "_levelText_3");
        revive.fillImage = Img(reviveGo, "fillImage");
        revive.fillText = Txt(reviveGo, "fillText");
        revive._reviveOOImage = Img(reviveGo, "_reviveOOImage");
        revive._btnReviveGo = Go("_btnReviveGo", reviveGo);

        NewUIDlg settingD = Dlg(uiGo, "SettingDlg", UIDlgId.SettingDlg);
        GameObject settingGo = settingD.gameObject;
        // The settings dialog pops from half scale to full along the linear curve.
        UITweenScale pop = settingGo.AddComponent<UITweenScale>();
        pop.from = new Vector3(0.5f, 0.5f, 1);
        pop.to = Vector3.one;
        pop.animationCurve = linear;
        SettingDlg setting = settingGo.AddComponent<SettingDlg>();
        setting.vibrateSwitch = Switch(settingGo, "vibrateSwitch");
        setting.voiceSwitch = Switch(settingGo, "voiceSwitch");

        NewUIDlg exit = Dlg(uiGo, "ExitGame", UIDlgId.ExitGame);
        exit.gameObject.AddComponent<ExitGameDlg>();
        NewUIDlg pass = Dlg(uiGo, "PassDlg", UIDlgId.PassDlg);
        pass.gameObject.AddComponent<PassDlg>();
        NewUIDlg pause = Dlg(uiGo, "PauseDlg", UIDlgId.PauseDlg);
        pause.gameObject.AddComponent<PauseDlg>();
        // The pause dialog object is also handed to the play window.
        play.pauseGo = pause.gameObject;

        GameObject tipGo = Go("jewel", uiGo, false);
        NewUITip tip = tipGo.AddComponent<NewUITip>();
        tip.tip = UITipId.jewel;
        tipGo.AddComponent<MessageTip>()._jewelText = Txt(tipGo, "_jewelText");

        // Fixed order: three windows, five dialogs and one tip. Every UIWindowID, UIDlgId and
        // UITipId used above appears exactly once.
        ui.uiWindows = new[] { mainW, playW, resultW };
        ui.uiDlgs = new[] { reviveD, settingD, exit, pass, pause };
        ui.uiTips = new[] { tip };
    }

    /// <summary>
    /// Both switches use the light sprite for the on background and the hint sprite for the off
    /// one.
    /// </summary>
    static SwitchUI Switch(GameObject parent, string name)
    {
        GameObject go = Go(name, parent);
        SwitchUI s = go.AddComponent<SwitchUI>();
        s._bgImage = Img(go, "_bgImage");
        s._buttenImage = Img(go, "_buttenImage");
        s.openBgSp = lightSprite;
        s.offBgSp = hintSprite;
        return s;
    }
}
