using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    static readonly HttpClient http = new HttpClient();

    static JsonNode Post(string path, string body) => JsonNode.Parse(http.PostAsync(
        Environment.GetEnvironmentVariable("GAME_SERVER") + path, new StringContent(body)).Result.Content.ReadAsStringAsync().Result);

    // Another player, on another device, submits a score.
    static void Submit(string name, int score, int level)
    {
        var player = Post("register_user", "{\"uid\":\"" + name + "\",\"pName\":\"" + name + "\"}")["data"];
        string hash = Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(score + (string)player["key"]))).ToLowerInvariant();
        Post("update_score", "{\"dId\":\"" + player["dId"] + "\",\"pName\":\"" + name + "\",\"score\":\"" + score + "\",\"ball\":\"20\",\"hash\":\"" + hash + "\",\"level\":" + level + "}");
    }

    void Register(string name)
    {
        StartOnline();
        Run("type NameInput " + name, "click Continue");
        Frames(0.3f);
    }

    [Fact]
    public void GameOverSubmitsTheScoreAndShowsItRankedWithYourRank()
    {
        Register("bob");
        Submit("amy", 300, 1);
        GameManager._obj.GAME_SCORE = 120;
        GameManager._obj.BALLS_FACED = 30;
        Load("GameOverScene", 2f);
        Run("click Overall");

        Assert.Equal(new Vector2(210f, 180f), Position("Leaderboard"));
        Assert.Equal("Amy", TextOf("LeaderboardGrid/LeaderboardStrip(Clone)/Name"));
        var second = Find("LeaderboardGrid").transform.GetChild(1);
        Assert.Equal("2", second.GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Bob", second.GetChild(2).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("120", second.GetChild(3).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("2", TextOf("YourRank/Rank"));
        Assert.Equal(120, PlayerPrefs.GetInt("wickets_1"));
        Assert.Equal(120f, PlayerPrefs.GetFloat("BEST_SCORE_1"));
    }

    [Fact]
    public void TabsShowEachWicketsBoardDailyOrOverallAndCloseAgain()
    {
        Register("bob");
        Submit("amy", 300, 3);

        Run("click Wickets3");
        Frames(0.2f);
        Assert.Equal(new Vector2(0f, 0f), Position("Leaderboard"));
        Assert.True(GameManager._obj.b_isLeaderboardOn);
        Assert.Equal("Bob", TextOf("LeaderboardGrid/LeaderboardStrip(Clone)/Name"));
        Assert.Equal("1", TextOf("YourRank/Rank"));

        Run("click Overall");
        Assert.Equal("Amy", TextOf("LeaderboardGrid/LeaderboardStrip(Clone)/Name"));
        Assert.Equal("2", TextOf("YourRank/Rank"));

        Run("click Daily");
        Assert.False(Find("LeaderboardGrid").transform.GetChild(1).gameObject.activeSelf);

        Run("click Leaderboard/Buttons/Close");
        Assert.Equal(new Vector2(1100f, 0f), Position("Leaderboard"));
        Assert.False(GameManager._obj.b_isLeaderboardOn);
    }

    [Fact]
    public void GameOverRegistersAnUnregisteredPlayer()
    {
        StartOnline();
        Load("GameOverScene");
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("m_key"));
    }

    [Fact]
    public void ANewDayResubmitsTheDailyScoresOnce()
    {
        Register("bob");
        PlayerPrefs.SetString("LAST_DATE", DateTime.Now.AddDays(-1).ToString());
        int daily = Count("daily score update success");

        Load("IntroScene");
        Assert.Equal(daily + 3, Count("daily score update success"));
        Load("IntroScene");
        Assert.Equal(daily + 3, Count("daily score update success"));
    }
}
