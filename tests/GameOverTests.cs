using System.Reflection;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    [Fact]
    public void GameOverLogsTheScoreRangeShowsBestScoresBannerAndMusic()
    {
        PlayerPrefs.SetInt("wickets_1", 42);
        PlayerPrefs.SetInt("wickets_3", 99);
        Start();
        GameManager._obj.SELECTED_TEAM = "MI";
        GameManager._obj.GAME_SCORE = 120;
        Time.timeScale = 0f;
        Load("GameOverScene");

        Assert.Contains("[Flurry] event Team MI 1 wickets Score : 101-250", Logged);
        Assert.Contains("[GA] screen Team MI 1 wickets Score : 101-250", Logged);
        Assert.Equal("Best : 42", TextOf("bestScore_1"));
        Assert.Equal("Best : 99", TextOf("bestScore_3"));
        Assert.Equal("Best : 0", TextOf("bestScore_5"));
        Assert.Contains("[Ads] Banner Show", Logged);
        Assert.True(SoundManagaer._obj.gameSFX[0].isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("Leaderboard").activeSelf);
    }

    [Fact]
    public void ScoreRangesFollowTheirBounds()
    {
        Start();
        var ranges = new (int score, string range)[]
        {
            (0, "0"), (10, "0-10"), (11, "11-25"), (26, "26-50"), (100, "51-100"), (250, "101-250"), (500, "251-500"),
            (1000, "501-1000"), (2500, "1001-2500"), (5000, "2501-5000"), (10000, "5001-10000"), (10001, "Master Blaster!"),
        };
        foreach (var (score, range) in ranges)
        {
            GameManager._obj.GAME_SCORE = score;
            Load("GameOverScene", 0.1f);
            Assert.EndsWith("Score : " + range, FlurryLine());
        }
    }

    string FlurryLine()
    {
        var lines = Logged.Split('\n');
        for (int i = lines.Length - 1; i >= 0; i--) if (lines[i].StartsWith("[Flurry] event Team")) return lines[i].Trim();
        return string.Empty;
    }

    static int Stars(int wickets, int score)
    {
        GameManager._obj.WICKETS_SELECTED = wickets;
        GameManager._obj.GAME_SCORE = score;
        var gameOver = Find("GameOver").GetComponent<GameOver>();
        return (int)typeof(GameOver).GetMethod("GetStarCount", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gameOver, null);
    }

    [Fact]
    public void StarsCountTheLimitsOfTheWicketsPlayedReached()
    {
        Start();
        Load("GameOverScene");
        Assert.Equal(0, Stars(1, 0));
        Assert.Equal(1, Stars(1, 9));
        Assert.Equal(2, Stars(1, 25));
        Assert.Equal(5, Stars(1, 1000));
        Assert.Equal(1, Stars(3, 74));
        Assert.Equal(2, Stars(3, 75));
        Assert.Equal(3, Stars(5, 250));
    }

    [Fact]
    public void ReviewIsAskedEveryFifthGameUnlessRatedOrShown()
    {
        Start();
        for (int game = 1; game <= 4; game++) Load("GameOverScene");
        Assert.Equal(0, Count("[Dialog] review Review"));
        Load("GameOverScene");
        Assert.Equal(1, Count("[Dialog] review Review"));
        Assert.True(ThirdParties.i.b_isReviewShown);

        for (int game = 6; game <= 10; game++) Load("GameOverScene");
        Assert.Equal(1, Count("[Dialog] review Review"));

        ThirdParties.i.b_isReviewShown = false;
        PlayerPrefs.SetInt("RATED", 1);
        for (int game = 11; game <= 15; game++) Load("GameOverScene");
        Assert.Equal(1, Count("[Dialog] review Review"));
    }

    [Fact]
    public void InterstitialIsRequestedTheGameBeforeItsTurnAndShownOnIt()
    {
        Start();
        var ads = ThirdParties.i;
        ads.DestroyInterstitial();
        int requests = Count("[Ads] Interstitial LoadAd");

        GameManager._obj.gamePlayCount = 2;
        Load("GameOverScene", 2.5f);
        Assert.Equal(requests + 1, Count("[Ads] Interstitial LoadAd"));
        Assert.Equal(0, Count("[Ads] Interstitial Show"));

        GameManager._obj.gamePlayCount = 3;
        Load("GameOverScene", 2.5f);
        Assert.Equal(1, Count("[Ads] Interstitial Show"));
        Assert.Equal(0, GameManager._obj.gamePlayCount);

        ads.isFullscreenAdActive = 0;
        GameManager._obj.gamePlayCount = 3;
        Load("GameOverScene", 2.5f);
        Assert.Equal(1, Count("[Ads] Interstitial Show"));
    }
}
