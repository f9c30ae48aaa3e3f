/*
 * Tests for the title, menu, help, story, objective, level-select, game-over, final, pause, sound,
 * share and ad screens. Each test builds a screen's objects through SceneTest's helpers and drives
 * the engine with frames, timed runs, key presses, clicks and broadcasts. It then checks the
 * loaded level, the log, object states and saved preferences. Most tests build the sound manager
 * from Sound() first, and Source finds its clips through SoundPlayScript.Instance. Statics such as
 * LoadingObjImages.SceneToLoad, ChangingHelpImage.HELP and FinalImages.ENEMY_DEAD carry choices
 * from one screen to the next within a test, and SceneTest puts them back before the next test.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Derives from SceneTest, so each test starts from a reset engine and fresh statics, and fails in
/// Dispose if any script logged an error.
/// </summary>
public class ScreensTests : SceneTest
{
    [Fact]
    public void Opening_ShowsTheLogosInTurnStartsTheAdSdkAndLoadsTheMenu()
    {
        Sound();
        // Only the company logo starts active; games9 and splash come from Obj and stay inactive,
        // so the test can watch them being switched on in turn.
        GameObject company = Placed("companyLogo", Vector3.zero), games9 = Obj("games9Logo"), splash = Obj("gameSplash");
        Build<ChangingScene>(s => { s.companyLogo = company; s.games9Logo = games9; s.gameSplash = splash; });
        Build<Calling9Games>();
        // The start call is logged as soon as Calling9Games is activated, before any frame has
        // run.
        Assert.True(Printed("AdSdk.start()"));

        Engine.Run(2.1f);
        // By 2.1 seconds the other three calls have followed start in exactly this order; an extra
        // or reordered call fails the equality.
        Assert.Equal(new[] { "AdSdk.start()", "AdSdk.setLocationQuantity(1)", "AdSdk.activityStart()", "AdSdk.setTimeChestAnimation(True)" },
            Engine.Log.FindAll(l => l.StartsWith("AdSdk")));
        // Worked timing: at 3.1 s the company logo is off and games9 is on, and at 6.1 s the
        // splash has replaced games9.
        Engine.Run(1f);
        Assert.False(company.activeSelf);
        Assert.True(games9.activeSelf);
        Engine.Run(3f);
        Assert.False(games9.activeSelf);
        Assert.True(splash.activeSelf);
        Engine.Run(2.8f);
        // At 8.9 s no level has been loaded yet, and by 9.1 s the menu has, so the load falls
        // inside that 0.2 s window.
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AdSdkDemo_StartsReportsAndFollowsThePauseOfTheApp()
    {
        Build<Demo>();
        Engine.Frame();
        // Expected log: start, then the three-line report, then activityStop on pause and the same
        // report again on resume. The location quantity here is 7, against 1 on the opening
        // screen.
        Engine.Broadcast("OnApplicationPause", true);
        Engine.Broadcast("OnApplicationPause", false);
        string[] report = { "AdSdk.setLocationQuantity(7)", "AdSdk.activityStart()", "AdSdk.setTimeChestAnimation(True)" };
        Assert.Equal(new[] { "AdSdk.start()" }.Concat(report).Concat(new[] { "AdSdk.activityStop()" }).Concat(report),
            Engine.Log.FindAll(l => l.StartsWith("AdSdk")));
    }

    /// <summary>
    /// Builds the continue button already active, with a Button and an Image, so the menu can
    /// disable and re-skin it. One frame runs so the menu's first-frame work is done before any
    /// check.
    /// </summary>
    static MenuScript Menu()
    {
        GameObject button = Obj("Continue");
        button.AddComponent<Button>();
        button.AddComponent<Image>();
        button.SetActive(true);
        MenuScript menu = Build<MenuScript>(m => { m.continueButton = button; m.continueDeactiveImage = new Sprite(); });
        Engine.Frame();
        return menu;
    }

    [Fact]
    public void Menu_WithNoSavedLevel_DisablesContinueAndNewGameOpensTheLoadingScene()
    {
        Sound();
        MenuScript menu = Menu();
        // With no LastLevel saved, continue is disabled and shows the deactive sprite.
        Assert.False(menu.continueButton.GetComponent<Button>().enabled);
        Assert.Same(menu.continueDeactiveImage, menu.continueButton.GetComponent<Image>().sprite);

        // The click sound plays at once, but the level changes only on the next frame. SceneToLoad
        // stays empty, which the objective screen treats as level one (see the no-scene objective
        // test).
        menu.loadMenu();
        Assert.True(Source("buttonClickClip").isPlaying);
        Engine.Frame();
        Assert.Equal("loadingScene", Application.loadedLevelName);
        Assert.Equal("", LoadingObjImages.SceneToLoad);
    }

    [Fact]
    public void Menu_ContinuesTheSavedLevelOpensHelpOrAboutAndQuitsOnEscape()
    {
        Sound();
        // A saved LastLevel enables continue, and continue later hands that level to the objective
        // screen.
        PlayerPrefs.SetString("LastLevel", LevelScript.LEVEL3);
        MenuScript menu = Menu();
        Assert.True(menu.continueButton.GetComponent<Button>().enabled);
        // gotoAbout and gotoHelp set the shared HELP flag that the help scene reads. Only one
        // frame runs after both calls, and the loaded level is still helpAndAbout.
        menu.gotoAbout();
        Assert.False(ChangingHelpImage.HELP);
        menu.gotoHelp();
        Assert.True(ChangingHelpImage.HELP);
        Engine.Frame();
        Assert.Equal("helpAndAbout", Application.loadedLevelName);

        // Each step builds a new menu, as a newly loaded menu scene would have.
        Menu().continueGame();
        Engine.Frame();
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL3, LoadingObjImages.SceneToLoad);

        Menu();
        // The 0.6 s wait lets an ad get cached first; the sound-manager ad test shows that asking
        // earlier shows nothing.
        Engine.Run(0.6f);
        Press(KeyCode.Escape);
        // Escape shows the ad once. The quit comes between 0.4 and 0.5 s after the press, as the
        // two quit checks bound it.
        Assert.Equal(1, Count(ShowAd));
        Engine.Run(0.4f);
        Assert.Equal(0, Engine.Quits);
        Engine.Run(0.1f);
        Assert.Equal(1, Engine.Quits);
    }

    [Fact]
    public void HelpAndAbout_ShowsTheImageThatTheMenuChoseAndGoesBack()
    {
        Sound();
        // HELP is set before Build so the script sees it when it wakes; false selects the about
        // image.
        ChangingHelpImage.HELP = false;
        ChangingHelpImage about = Build<ChangingHelpImage>(h => { h.gameObject.AddComponent<Image>(); h.helpImage = new Sprite(); h.aboutImage = new Sprite(); });
        Engine.Frame();
        Assert.Same(about.aboutImage, about.GetComponent<Image>().sprite);
        Press(KeyCode.Escape);
        Assert.Equal("Menu", Application.loadedLevelName);

        ChangingHelpImage.HELP = true;
        // aboutImage is left unset here; only helpImage is needed when HELP is true.
        ChangingHelpImage help = Build<ChangingHelpImage>(h => { h.gameObject.AddComponent<Image>(); h.helpImage = new Sprite(); });
        Engine.Frame();
        Assert.Same(help.helpImage, help.GetComponent<Image>().sprite);
        Go(LevelScript.HELPANDABOUT);
        // This script is built with only its Image and no sprites, and goBack still returns to
        // Menu on the next frame.
        Build<ChangingHelpImage>(h => h.gameObject.AddComponent<Image>()).goBack();
        Engine.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void StoryBoard_SlidesStageByStageThenOpensLevelOnesObjective()
    {
        // Worked motion: starting at x 0, after 0.5 s x is -0.25, which is 0.5 units per second.
        // By 0.9 s the board has stopped at the first limit, -0.4, and by 4.4 s it rests at the
        // last one, -2.
        StoryBoardMovement board = Build<StoryBoardMovement>(b => b.xLimit = new[] { -0.4f, -2f });
        Engine.Run(0.5f);
        Assert.Equal(-0.25f, board.transform.position.x, 2);
        Engine.Run(0.4f);
        Assert.Equal(-0.4f, board.transform.position.x, 1);
        Engine.Run(3.5f);
        Assert.Equal(-2f, board.transform.position.x, 1);
        // No level has loaded at 4.4 s; by 5.1 s the objective screen has opened for level one.
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.7f);
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL1, LoadingObjImages.SceneToLoad);
    }

    [Fact]
    public void StoryBoard_SkipOpensLevelOnesObjectiveAtOnce()
    {
        Sound();
        // Skipping waits for nothing but the next frame.
        Build<SkipLoadingImages>().ButtonPressed();
        Engine.Frame();
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL1, LoadingObjImages.SceneToLoad);
    }

    /// <summary>
    /// Five sprites, one per level; the level's number minus one picks the sprite, so LEVEL3 shows
    /// sprites[2] and an unset scene shows sprites[0]. imageToShow sits on the same object and
    /// exists before the script wakes.
    /// </summary>
    static LoadingObjImages Objective()
    {
        return Build<LoadingObjImages>(l =>
        {
            l.sprites = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
            l.imageToShow = l.gameObject.AddComponent<Image>();
        });
    }

    [Fact]
    public void LevelObjective_ShowsTheLevelsSpriteAndTheAdThenLoadsItAfterFiveSeconds()
    {
        Sound();
        // The wait lets an ad be cached, so the screen's showAd gets logged.
        Engine.Run(0.6f);
        LoadingObjImages.SceneToLoad = LevelScript.LEVEL3;
        LoadingObjImages screen = Objective();
        Engine.Frame();
        Assert.Same(screen.sprites[2], screen.imageToShow.sprite);
        Assert.True(Printed(ShowAd));
        // The level loads at 5 s: it is not loaded at 4.9 s and is loaded by 5.0 s.
        Engine.Run(4.9f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal(LevelScript.LEVEL3, Application.loadedLevelName);
    }

    [Fact]
    public void LevelObjective_WithNoSceneSetTakesLevelOneWithNoAdAndSkips()
    {
        Sound();
        Engine.Run(0.6f);
        // SceneToLoad keeps its starting value here. No ad is logged even after the 0.6 s wait,
        // and skipToLevel loads level one on the next frame.
        LoadingObjImages screen = Objective();
        Engine.Frame();
        Assert.Same(screen.sprites[0], screen.imageToShow.sprite);
        Assert.False(Printed(ShowAd));
        screen.skipToLevel();
        Engine.Frame();
        Assert.Equal(LevelScript.LEVEL1, Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelect_EachButtonLoadsItsLevel()
    {
        // Buttons are clicked by label: at i = 3 the test clicks "LEVEL3" and expects
        // "Scene_Env_003". A new SelectingLevel is built on each pass.
        for (int i = 1; i <= 5; i++)
        {
            Build<SelectingLevel>();
            Engine.Click("LEVEL" + i);
            Engine.Frame();
            Assert.Equal("Scene_Env_00" + i, Application.loadedLevelName);
        }
    }

    [Fact]
    public void SavingProgress_StoresTheLevelThatContinueThenOpens()
    {
        Sound();
        Go(LevelScript.LEVEL2);
        // SaveSceneInfo stores the loaded level under LastLevel after one frame. continueGame sets
        // SceneToLoad at once, before any frame runs.
        Build<SaveSceneInfo>();
        Engine.Frame();
        Assert.Equal(LevelScript.LEVEL2, PlayerPrefs.GetString("LastLevel"));
        Go(LevelScript.MENULEVEL);
        Menu().continueGame();
        Assert.Equal(LevelScript.LEVEL2, LoadingObjImages.SceneToLoad);
    }

    [Fact]
    public void GameOver_RestartsGoesToTheMenuAndExits()
    {
        Sound();
        // Restart goes through levelObjective and goToMenu goes to Menu, each on the frame after
        // the call.
        Build<GameOverSceneScript>().restartGame();
        Engine.Frame();
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Build<GameOverSceneScript>().goToMenu();
        Engine.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);

        Engine.Run(0.6f);
        // exitGame shows the ad at once, and the quit follows within 0.6 s. Escape on the same
        // screen then quits a second time, which makes two.
        Build<GameOverSceneScript>().exitGame();
        Assert.True(Printed(ShowAd));
        Engine.Run(0.6f);
        Assert.Equal(1, Engine.Quits);
        Press(KeyCode.Escape);
        Engine.Run(0.6f);
        Assert.Equal(2, Engine.Quits);
    }

    [Fact]
    public void FinalImages_AfterTheBossDiedShowsThePlayersImageForThreeSeconds()
    {
        Sound();
        Engine.Run(0.6f);
        // The scale is set to 0.25 before the screen wakes; its first frame puts it back to 1, so
        // the 3-second run below is in normal time. ENEMY_DEAD selects the path where the boss was
        // killed.
        Time.timeScale = 0.25f;
        FinalImages.ENEMY_DEAD = true;
        FinalImages final = Build<FinalImages>(f =>
        {
            f.playerKilleBossImage = Obj("killedBoss");
            f.playerWithGF = f.gameObject.AddComponent<Image>();
            f.playerImage = new Sprite();
        });
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Printed(ShowAd));
        Assert.True(final.playerKilleBossImage.activeSelf);
        Assert.Same(final.playerImage, final.playerWithGF.sprite);
        Engine.Run(3f);
        Assert.False(final.playerKilleBossImage.activeSelf);
        // Disabling the screen clears ENEMY_DEAD.
        final.gameObject.SetActive(false);
        Assert.False(FinalImages.ENEMY_DEAD);
    }

    [Fact]
    public void Pause_EscapeAndFocusPauseTheGameAndTheMenuResumesRestartsOrLeaves()
    {
        Sound();
        Go(LevelScript.LEVEL3);
        // The canvas is found by its name only; no script is given a reference to it, and it is
        // hidden on the first frame.
        GameObject canvas = Placed("PauseMenu_Canvas", Vector3.zero);
        Build<PausingGame>();
        GamePauseMenu menu = Build<GamePauseMenu>();
        Engine.Frame();
        Assert.False(canvas.activeSelf);
        AudioSource music = SoundPlayScript.Instance.bgSource;
        // The level's music is silent on the first frame and playing by 0.2 s.
        Assert.False(music.isPlaying);
        Engine.Run(0.2f);
        Assert.True(music.isPlaying);

        // Escape toggles the pause: the first press stops time and music and shows the canvas, and
        // the second undoes all three.
        Press(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(PausingGame.GAME_PAUSED && canvas.activeSelf && !music.isPlaying);
        Press(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PausingGame.GAME_PAUSED || canvas.activeSelf);
        Assert.True(music.isPlaying);

        // Losing focus also pauses, and the menu's resumeGame undoes it.
        Engine.Broadcast("OnApplicationFocus", false);
        Assert.Equal(0f, Time.timeScale);
        menu.resumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(canvas.activeSelf);

        menu.restartGame();
        string built = null;
        // The builder is set after restartGame, and it still sees the load. The reload of LEVEL3
        // happens only on the next frame.
        Engine.SceneBuilder = level => built = level;
        Engine.Frame();
        Assert.Equal(LevelScript.LEVEL3, built);
        Time.timeScale = 0;
        // goTOMenu, called while time is stopped, has put the scale back to 1 by the time the menu
        // has loaded.
        Build<GamePauseMenu>().goTOMenu();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void Pause_WithNoPauseCanvasStillPausesAndResumes()
    {
        Sound();
        // The pause of a scene that was left hears no more pauses.
        PausingGame left = Build<PausingGame>();
        // The first PausingGame gets one frame, then its object is destroyed.
        Engine.Frame();
        Object.Destroy(left.gameObject);
        // This scene has no PauseMenu_Canvas.
        Build<PausingGame>();
        Press(KeyCode.Escape);
        // The destroyed pause never handled the presses, so its doItOnce is still false.
        Assert.False(left.doItOnce);
        Assert.Equal(0f, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoundButtons_ToggleAndSaveTheFlagsAndTheIconsFollow()
    {
        Sound();
        Go(LevelScript.MENULEVEL);
        SoundButtons buttons = Build<SoundButtons>(b =>
        {
            // Both icons are child images of the buttons object, filled before it wakes.
            b.soundImage = Obj("sound", b.gameObject).AddComponent<Image>();
            b.musicImage = Obj("music", b.gameObject).AddComponent<Image>();
            b.soundOn = new Sprite(); b.soundOff = new Sprite(); b.musicOn = new Sprite(); b.musicOff = new Sprite();
        });
        Engine.Frame();
        // With no saved switches, both icons start on, and the menu music plays in the menu level.
        Assert.Same(buttons.soundOn, buttons.soundImage.sprite);
        Assert.Same(buttons.musicOn, buttons.musicImage.sprite);
        AudioSource menuMusic = Source("menuBgClip");
        Assert.True(menuMusic.isPlaying);

        buttons.changeSoundOption();
        buttons.changeMusicOption();
        Engine.Frame();
        Assert.False(SoundPlayScript.PLAY_SOUND || SoundPlayScript.PLAY_MUSIC);
        // Each GetInt falls back to 1, so a sum of 0 proves both switches were written as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1) + PlayerPrefs.GetInt("Music", 1));
        Assert.Same(buttons.soundOff, buttons.soundImage.sprite);
        Assert.Same(buttons.musicOff, buttons.musicImage.sprite);
        Assert.False(menuMusic.isPlaying);

        buttons.changeSoundOption();
        buttons.changeMusicOption();
        Engine.Frame();
        Assert.True(SoundPlayScript.PLAY_SOUND && SoundPlayScript.PLAY_MUSIC);
        // Both switches were written back as 1, for a sum of 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Music"));
        Assert.Same(buttons.musicOn, buttons.musicImage.sprite);
        Assert.True(menuMusic.isPlaying);
    }

    [Fact]
    public void SoundManager_OneSurvivesLoadsReadsTheSavedSwitchesAndFollowsTheLevels()
    {
        // Sound is saved off and Music is not saved at all, so music counts as on.
        PlayerPrefs.SetInt("Sound", 0);
        SoundPlayScript first = Sound();
        SoundPlayScript second = Sound();
        Engine.Frame();
        // Unity's == on a destroyed object is true against null; the second manager is gone after
        // one frame.
        Assert.True(second == null);
        Assert.Same(first, SoundPlayScript.Instance);
        Assert.False(SoundPlayScript.PLAY_SOUND);
        Assert.True(SoundPlayScript.PLAY_MUSIC);
        first.playButtonPressed();
        // With sound off, the button click stays silent.
        Assert.False(Source("buttonClickClip").isPlaying);

        // Every loaded level now builds its own sound manager. After the load, only one
        // SoundManager remains, and it is the first one.
        Engine.SceneBuilder = level => Sound();
        Go(LevelScript.MENULEVEL);
        Engine.Frame();
        Assert.Single(Engine.Objects, o => o.name == "SoundManager");
        Assert.False(first == null);
        Assert.True(Source("menuBgClip").isPlaying);
        // The objective level stops the menu music.
        Go(LevelScript.OBJECTIVELEVEL);
        Engine.Frame();
        Assert.False(Source("menuBgClip").isPlaying);

        first.playBGMusic();
        // Losing stops the background music and plays playerLost; winning does the same with
        // playerWon.
        first.playPlayerLost();
        Assert.False(first.bgSource.isPlaying);
        Assert.True(Source("playerLost").isPlaying);
        first.playBGMusic();
        first.playPlayerWon();
        Assert.False(first.bgSource.isPlaying);
        Assert.True(Source("playerWon").isPlaying);
    }

    [Fact]
    public void SoundManager_ShowsACachedAdOnceAndExitQuitsHalfASecondLater()
    {
        SoundPlayScript sound = Sound();
        // Worked ad timing: calls at 0 s and 0.4 s show nothing, and cacheAd appears by 0.6 s.
        // After that, two calls log showAd only once.
        sound.showAd();
        Engine.Run(0.4f);
        sound.showAd();
        Assert.False(Printed(ShowAd));
        Engine.Run(0.2f);
        Assert.True(Printed("VservPlugin YOUR_VSERV_ZONE_ID: cacheAd"));
        sound.showAd();
        sound.showAd();
        Assert.Equal(1, Count(ShowAd));

        sound.playBGMusic();
        Engine.Run(0.6f);
        // exitGame shows the ad a second time at once. The quit has not come 0.4 s later but has
        // by 0.6 s.
        sound.StartCoroutine(sound.exitGame());
        Assert.Equal(2, Count(ShowAd));
        Engine.Run(0.4f);
        Assert.Equal(0, Engine.Quits);
        Engine.Run(0.2f);
        Assert.Equal(1, Engine.Quits);
    }

    [Fact]
    public void Share_WritesTheScreenshotAndSendsItToOneMessagingApp()
    {
        Sound();
        // Pixel (1, 0) is red in the texture and is read back from the PNG at (1, 1). Texture rows
        // count from the bottom and PNG rows from the top, so y 0 becomes 2 - 1 - 0 = 1.
        Texture2D texture = new Texture2D(2, 2);
        texture.SetPixel(1, 0, new Color(1, 0, 0));
        GameObject cube = Obj("Cube");
        cube.AddComponent<Renderer>().material = new Material();
        cube.renderer.material.SetTexture("_MainTex", texture);
        cube.SetActive(true);
        ShareButtonScript share = Build<ShareButtonScript>(s => s.cube = cube);
        string file = Application.persistentDataPath + "/Screenshot.png";
        // The old screenshot is deleted first, so the file read below must have been written
        // during this test's frame.
        System.IO.File.Delete(file);
        Engine.Frame();
        BigGustave.Png png = BigGustave.Png.Open(file);
        Assert.Equal(2, png.Width);
        Assert.Equal(255, png.GetPixel(1, 1).R);
        Assert.Equal(0, png.GetPixel(1, 1).G);

        share.shareGame();
        var calls = AndroidJavaObject.Calls;
        // startActivity must be called once. The calls on its intent are checked in order: action,
        // package, type, then three extras.
        AndroidJavaObject intent = (AndroidJavaObject)calls.Single(c => c.method == "startActivity").args[0];
        string[] intentCalls = calls.Where(c => c.target == intent).Select(c => c.method + " " + c.args[0]).ToArray();
        Assert.Equal(new[] { "setAction android.content.Intent.ACTION_SEND", "setPackage com.whatsapp", "setType image/*",
            "putExtra android.content.Intent.EXTRA_SUBJECT", "putExtra android.content.Intent.EXTRA_TEXT", "putExtra android.content.Intent.EXTRA_STREAM" }, intentCalls);
        Assert.Equal("file://" + file, calls.Single(c => c.method == "parse").args[0]);
        // Every extra is given a value.
        Assert.All(calls.Where(c => c.method == "putExtra"), c => Assert.NotNull(c.args[1]));

        share.showMoreGames();
        // showMoreGames opens exactly one URL, a store search.
        Assert.StartsWith("https://play.google.com/store/search?q=", Engine.OpenedUrls.Single());
    }

    [Fact]
    public void AdSample_ButtonsLoadOrCacheTheAdsAndTheCacheCallbackShowsTheLastOne()
    {
        Build<AndroidVMAXUnitySampleApp>();
        Engine.Frame();
        // Buttons are clicked by their exact label text. Caching a zone's ad leads to a showAd for
        // that zone.
        Engine.Click("cacheAd(Banner)");
        Engine.Frame();
        Assert.True(Printed("VservPlugin BANNER_ZONE_ID: showAd"));
        Engine.Click("cacheAd(Interstitial)");
        Engine.Frame();
        Assert.True(Printed("VservPlugin INTERSTITIAL_ZONE_ID: showAd"));
        Engine.Click("loadAd(Interstitial)");
        // This label ends in a space, and the click must match it.
        Engine.Click("loadAd(banner) ");
        Engine.Frame();
        Assert.True(Printed("VservPlugin INTERSTITIAL_ZONE_ID: loadAd") && Printed("VservPlugin BANNER_ZONE_ID: loadAd"));
        // Each load logs one success line, two in all.
        Assert.Equal(2, Count("adViewDidLoadAd Loaded Successfully"));

        Engine.Broadcast("OnApplicationPause", true);
        Engine.Broadcast("OnApplicationPause", false);
        foreach (string zone in new[] { "BANNER_ZONE_ID", "INTERSTITIAL_ZONE_ID" })
            Assert.True(Printed("VservPlugin " + zone + ": pauseRefresh") && Printed("VservPlugin " + zone + ": resumeRefresh"));
        Go(LevelScript.MENULEVEL);
        // The sample object is still found after the menu level loads.
        Assert.NotNull(GameObject.Find("AndroidVMAXUnitySampleApp"));
        Press(KeyCode.Escape);
        Assert.Equal(1, Engine.Quits);
    }
}
