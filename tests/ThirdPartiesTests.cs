using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThirdPartiesTests : GameTest
{
    [Fact]
    public void AchievementsReportOnceAfterSignInThenLogAnalytics()
    {
        Start();
        var game = GameManager._obj;
        game.GAME_SCORE = 250;
        game.ACH_GameScore();
        Assert.DoesNotContain("ReportProgress", Logged);

        ThirdParties.i.AuthenticatePlayer();
        game.ACH_GameScore();
        game.ACH_GameScore();
        Assert.Equal(1, Count("[PlayGames] ReportProgress YOUR_ACHIEVEMENT_ID_DOUBLE_TON 100"));
        Assert.Contains("[Flurry] event Achievement Unlocked Double Ton of Score", Logged);
        Assert.Contains("[GA] event Achievement / Unlocked / Double Ton of Score / 50", Logged);
        Assert.Equal(1, PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_DOUBLE_TON"));
    }

    [Fact]
    public void AchievementsFollowTheirThresholds()
    {
        Start();
        ThirdParties.i.AuthenticatePlayer();
        var game = GameManager._obj;
        game.ACH_SingleWicketScore(49);
        game.ACH_HattrickFour(4);
        game.ACH_HattrickSix(5);
        game.GAME_SCORE = 99;
        game.ACH_GameScore();
        Assert.DoesNotContain("ReportProgress", Logged);

        game.ACH_SingleWicketScore(201);
        game.ACH_SingleWicketScore(100);
        game.ACH_SingleWicketScore(50);
        game.ACH_HattrickFour(3);
        game.ACH_HattrickFour(6);
        game.ACH_HattrickSix(3);
        game.ACH_HattrickSix(6);
        foreach (var score in new[] { 500, 400, 300, 100 })
        {
            game.GAME_SCORE = score;
            game.ACH_GameScore();
        }
        game.ACH_25Fours();
        game.ACH_25Sixes();
        game.ACH_TotalScore();
        foreach (var id in new[] { "INDIVIDUAL_200", "INDIVIDUAL_100", "INDIVIDUAL_50", "HATTRICK_FOURS", "DOUBLE_HATTRICK_FOURS",
                     "HATTRICK_SIXES", "DOUBLE_HATTRICK_SIXES", "FIVE_TON", "QUAD_TON", "TRIPLE_TON", "CENTURY", "25_FOURS", "25_SIXES", "MASTER_BLASTER" })
            Assert.Equal(1, Count("ReportProgress YOUR_ACHIEVEMENT_ID_" + id + " "));
    }

    [Fact]
    public void BannerAndInterstitialAreRequestedShownHiddenAndClosed()
    {
        Start();
        var ads = ThirdParties.i;
        Assert.Contains("[Ads] Banner LoadAd", Logged);
        ads.ShowBanner();
        ads.HideBanner();
        ads.DestroyBanner();
        Assert.Contains("[Ads] Banner Show", Logged);
        Assert.Contains("[Ads] Banner Destroy", Logged);
        Assert.Null(ThirdParties.bannerView);

        Assert.True(ads.b_isInterstitialLoaded);
        Load("IPLHistory");
        ads.ShowInterstitial();
        Assert.Contains("HandleInterstitialClosed event received", Logged);
        Assert.Equal(2, Count("[Ads] Interstitial LoadAd"));
        Assert.True(ads.b_isInterstitialLoaded);
    }

    [Fact]
    public void NoAdsPurchaseSkipsEveryAd()
    {
        PlayerPrefs.SetInt("NO_ADS", 1);
        Start();
        ThirdParties.i.ShowBanner();
        ThirdParties.i.RequestInterstitial();
        ThirdParties.i.ShowInterstitial();
        Load("GameOverScene", 2.5f);
        Assert.DoesNotContain("[Ads]", Logged);
    }

    [Fact]
    public void PlayGamesSignsInReportsScoresAndShowsBoardsAndAchievements()
    {
        Start();
        ThirdParties.i.LoadLeaderBoard();
        Assert.Contains("[PlayGames] signed in", Logged);
        Assert.Contains("[PlayGames] ShowLeaderboardUI", Logged);
        Assert.Equal(1, PlayerPrefs.GetInt("Authenticated"));

        ThirdParties.i.ReportScoreFunc(120, "LB1");
        ThirdParties.i.LoadAchievements();
        Assert.Contains("[PlayGames] ReportScore 120 to LB1", Logged);
        Assert.Contains("[PlayGames] ShowAchievementsUI", Logged);
    }

    [Fact]
    public void AnalyticsLogTheFlurrySessionEventsAndGoogleAnalyticsHits()
    {
        Start();
        var analytics = ThirdParties.i;
        analytics.FlurryEvents("Play");
        analytics.GA_LogScreen("IntroScene");
        analytics.GA_NoAdsPurchase("T1");
        analytics.GA_SocialSite("Game Center", "Logged In", "https://plus.google.com");
        Run("pause on", "quit");

        Assert.Contains("[Flurry] session started", Logged);
        Assert.Contains("[Flurry] event Play", Logged);
        Assert.Contains("[Flurry] session ended", Logged);
        Assert.Contains("[GA] screen IntroScene", Logged);
        Assert.Contains("[GA] item T1 No Ads com.oblano.iplcricket.noads LifeTime 0.99 x1", Logged);
        Assert.Contains("[GA] social Game Center Logged In", Logged);
        Assert.Contains("[GA] dispose", Logged);
    }

    [Fact]
    public void RemoteSettingsSetAdsMusicLimitsBoardsPromosAndNewVersion()
    {
        StartOnline();
        var settings = ThirdParties.i;
        Assert.Equal(4, settings.interstitialFrequency);
        Assert.Equal(0, settings.isBannerActiveOutgame);
        Assert.Equal(1, PlayerPrefs.GetInt("DEFAULT"));
        Assert.Equal(400, settings.wicket1Limit);
        Assert.Equal("LB1", settings.leaderboardID_1);
        Assert.Equal("Super Over", settings.yoyoGamesList[0].game_Name);
        Assert.True(settings.b_isNewVersionAvailable);
    }

    [Fact]
    public void TheAppVersionIsReadInAnyLocaleAndWithThreeParts()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Application.version = "1.0.2";
        try
        {
            StartOnline();
            Assert.True(ThirdParties.i.b_isNewVersionAvailable);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Application.version = "1.0";
        }
    }

    [Fact]
    public void RemoteSettingsKeepTheirDefaultsWhenTheServerFails()
    {
        Content.Remove("android_iplcricket.json");
        StartOnline();
        Assert.Equal(3, ThirdParties.i.interstitialFrequency);
        Assert.Equal(500, ThirdParties.i.wicket1Limit);
        Assert.Equal("YOUR_LEADERBOARD_ID_1", ThirdParties.i.leaderboardID_1);
        Assert.False(ThirdParties.i.b_isNewVersionAvailable);
    }

    [Fact]
    public void PromoPackagesListTheGamesNotInstalled()
    {
        StartOnline();
        Assert.Equal("com.example.superover", Assert.Single(ThirdParties.i.PackageIDList).pkgID);
    }

    [Fact]
    public void MoreGamesFillTheIntroGridOnEveryVisitTheButtonOpensItAndHideScrollViewClosesIt()
    {
        StartOnline();
        Assert.Equal(2, Find("MoreGamesGrid").transform.childCount);
        Load("TeamSelection");
        Run("key escape");
        Frames(0.1f);
        Assert.Equal(2, Find("MoreGamesGrid").transform.childCount);
        Assert.Equal("Game B", TextOf("MoreGamesGrid/1/Name"));
        Assert.Equal("b.png", Find("MoreGamesGrid/1/Icon").GetComponent<RawImage>().texture.name);

        Run("click MoreGamesButton");
        Assert.True(Find("MoreGames").activeSelf);
        Assert.True(ButtonHandler._obj.b_isMoreGamesOn);
        ButtonHandler._obj.HideScrollView();
        Assert.False(Find("MoreGames").activeSelf);
        Assert.False(ButtonHandler._obj.b_isMoreGamesOn);
    }

    [Fact]
    public void DeviceHelpersAnswerForThePhone()
    {
        Start();
        var device = ThirdParties.i;
        device.ShowToastMessage("Hello");
        Assert.Contains("[Toast] Hello", Logged);
        Assert.Equal(string.Empty, device.GetKeyHash());
        Assert.False(device.GetPackageInfo("com.example.superover"));
        Assert.Equal("1.0", device.GetVersion());
        Assert.Contains("[Ads] Banner created, Banner at Top", Logged);
        Assert.False(device.IsInternetAvailable());
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(device.IsInternetAvailable());
    }

    [Fact]
    public void ATabletGetsTheLeaderboardBanner()
    {
        (Screen.width, Screen.height, Screen.dpi) = (2048, 1536, 264f);
        Start();
        Assert.Contains("[Ads] Banner created, Leaderboard at Top", Logged);
    }
}
