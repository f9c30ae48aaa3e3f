using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests : SceneTest
{
    [Fact]
    public void Opening_ShowsTheLogosInTurnStartsTheAdSdkAndLoadsTheMenu()
    {
        Sound();
        GameObject company = Obj("companyLogo"), games9 = Obj("games9Logo"), splash = Obj("gameSplash");
        company.SetActive(true);
        Build<ChangingScene>(s => { s.companyLogo = company; s.games9Logo = games9; s.gameSplash = splash; });
        Build<Calling9Games>();
        Assert.True(Printed("AdSdk.start()"));

        Engine.Run(2.1f);
        Assert.Equal(new[] { "AdSdk.start()", "AdSdk.setLocationQuantity(1)", "AdSdk.activityStart()", "AdSdk.setTimeChestAnimation(True)" },
            Engine.Log.FindAll(l => l.StartsWith("AdSdk")));
        Engine.Run(1f);
        Assert.False(company.activeSelf);
        Assert.True(games9.activeSelf);
        Engine.Run(3f);
        Assert.False(games9.activeSelf);
        Assert.True(splash.activeSelf);
        Engine.Run(2.8f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AdSdkDemo_StartsReportsAndFollowsThePauseOfTheApp()
    {
        Build<Demo>();
        Engine.Frame();
        Engine.Broadcast("OnApplicationPause", true);
        Engine.Broadcast("OnApplicationPause", false);
        string[] report = { "AdSdk.setLocationQuantity(7)", "AdSdk.activityStart()", "AdSdk.setTimeChestAnimation(True)" };
        Assert.Equal(new[] { "AdSdk.start()" }.Concat(report).Concat(new[] { "AdSdk.activityStop()" }).Concat(report),
            Engine.Log.FindAll(l => l.StartsWith("AdSdk")));
    }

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
        Assert.False(menu.continueButton.GetComponent<Button>().enabled);
        Assert.Same(menu.continueDeactiveImage, menu.continueButton.GetComponent<Image>().sprite);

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
        PlayerPrefs.SetString("LastLevel", LevelScript.LEVEL3);
        MenuScript menu = Menu();
        Assert.True(menu.continueButton.GetComponent<Button>().enabled);
        menu.gotoAbout();
        Assert.False(ChangingHelpImage.HELP);
        menu.gotoHelp();
        Assert.True(ChangingHelpImage.HELP);
        Engine.Frame();
        Assert.Equal("helpAndAbout", Application.loadedLevelName);

        Menu().continueGame();
        Engine.Frame();
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL3, LoadingObjImages.SceneToLoad);

        Menu();
        Engine.Run(0.6f);
        Press(KeyCode.Escape);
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
        ChangingHelpImage.HELP = false;
        ChangingHelpImage about = Build<ChangingHelpImage>(h => { h.gameObject.AddComponent<Image>(); h.helpImage = new Sprite(); h.aboutImage = new Sprite(); });
        Engine.Frame();
        Assert.Same(about.aboutImage, about.GetComponent<Image>().sprite);
        Press(KeyCode.Escape);
        Assert.Equal("Menu", Application.loadedLevelName);

        ChangingHelpImage.HELP = true;
        ChangingHelpImage help = Build<ChangingHelpImage>(h => { h.gameObject.AddComponent<Image>(); h.helpImage = new Sprite(); });
        Engine.Frame();
        Assert.Same(help.helpImage, help.GetComponent<Image>().sprite);
        Go(LevelScript.HELPANDABOUT);
        Build<ChangingHelpImage>(h => h.gameObject.AddComponent<Image>()).goBack();
        Engine.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void StoryBoard_SlidesStageByStageThenOpensLevelOnesObjective()
    {
        StoryBoardMovement board = Build<StoryBoardMovement>(b => b.xLimit = new[] { -0.4f, -2f });
        Engine.Run(0.9f);
        Assert.Equal(-0.4f, board.transform.position.x, 1);
        Engine.Run(3.5f);
        Assert.Equal(-2f, board.transform.position.x, 1);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.7f);
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL1, LoadingObjImages.SceneToLoad);
    }

    [Fact]
    public void StoryBoard_SkipOpensLevelOnesObjectiveAtOnce()
    {
        Sound();
        Build<SkipLoadingImages>().ButtonPressed();
        Engine.Frame();
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL1, LoadingObjImages.SceneToLoad);
    }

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
        Engine.Run(0.6f);
        LoadingObjImages.SceneToLoad = LevelScript.LEVEL3;
        LoadingObjImages screen = Objective();
        Engine.Frame();
        Assert.Same(screen.sprites[2], screen.imageToShow.sprite);
        Assert.True(Printed(ShowAd));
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
        Build<GameOverSceneScript>().restartGame();
        Engine.Frame();
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Build<GameOverSceneScript>().goToMenu();
        Engine.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);

        Engine.Run(0.6f);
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
        final.gameObject.SetActive(false);
        Assert.False(FinalImages.ENEMY_DEAD);
    }
}
