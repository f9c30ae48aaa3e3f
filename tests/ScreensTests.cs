using StandIn;
using UnityEngine;
using Xunit;

public class ScreensTests : SceneTest
{
    [Fact]
    public void Opening_ShowsTheLogosInTurnStartsTheAdSdkAndLoadsTheMenu()
    {
        Sound();
        GameObject company = Obj("companyLogo"), games9 = Obj("games9Logo"), splash = Obj("gameSplash");
        company.SetActive(true);
        ChangingScene opening = Obj("Opening").AddComponent<ChangingScene>();
        opening.companyLogo = company; opening.games9Logo = games9; opening.gameSplash = splash;
        opening.gameObject.SetActive(true);
        GameObject ads = Obj("Calling9Games");
        ads.AddComponent<Calling9Games>();
        ads.SetActive(true);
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
}
