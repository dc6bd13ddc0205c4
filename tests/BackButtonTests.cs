using UnityEngine;
using Xunit;

public class BackButtonTests : GameTest
{
    static void Back() => Run("key escape");

    [Fact]
    public void GameOverClosesMoreGamesElseGoesToIntro()
    {
        Start();
        Load("GameOverScene");
        var handler = ButtonHandler._obj;
        Run("click MoreGamesButton");
        Assert.True(handler.moreGamesView.activeSelf);

        Back();
        Assert.False(handler.b_isMoreGamesOn);
        Assert.False(handler.moreGamesView.activeSelf);
        Assert.Equal("GameOverScene", Application.loadedLevelName);

        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
    }

    [Fact]
    public void EveryTeamPlaySceneTogglesPauseElseLeavesTheSaveMeScreenForGameOver()
    {
        Start();
        foreach (var team in new[] { "SRH", "RR", "RCB", "MI", "KXIP", "KKR", "DD", "CSK" })
        {
            Load(team);
            Back();
            Assert.True(GameManager._obj.b_isGamePaused, team);
            Back();
            Assert.False(GameManager._obj.b_isGamePaused, team);
        }

        GameManager._obj.b_isSaveMeScreen = true;
        SoundManagaer._obj.PlayCrowdSound();
        Back();
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        Assert.False(SoundManagaer._obj.gameSFX[7].isPlaying);
    }

    [Fact]
    public void MatchSelectionGoesToTeamSelectionWhichGoesToIntro()
    {
        Start();
        Load("MatchSelection");
        Back();
        Assert.Equal("TeamSelection", Application.loadedLevelName);
        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
    }

    [Fact]
    public void IntroClosesLeaderboardMoreGamesAndNamePanelThenShowsTheAdThenAsksToExit()
    {
        PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
        PlayerPrefs.SetString("m_pname", "bob");
        Start();
        GameManager._obj.b_isLeaderboardOn = true;
        Back();
        Assert.False(GameManager._obj.b_isLeaderboardOn);
        Assert.Equal(new Vector2(1100f, 0f), Position("Leaderboard"));

        Run("click MoreGamesButton");
        Back();
        Assert.False(Find("MoreGames").activeSelf);

        Run("click EditButton");
        Assert.True(GameManager._obj.b_editName);
        Back();
        Assert.False(GameManager._obj.b_editName);
        Assert.Equal(new Vector2(10000f, 10000f), Position("EnterName"));

        Back();
        Assert.Equal(1, Count("[Ads] Interstitial Show"));
        Assert.Equal(1, Count("[Dialog] alert Exit Game?"));
        Back();
        Assert.Equal(1, Count("[Ads] Interstitial Show"));
        Assert.Equal(2, Count("[Dialog] alert Exit Game?"));
        Assert.Equal("IntroScene", Application.loadedLevelName);
    }

    [Fact]
    public void ScheduleClosesTheResultPopupElseShowsTheAdAndGoesToIntro()
    {
        Start();
        Load("IPLSchedule");
        Find("ViewResult").SetActive(true);
        ThirdParties.i.b_isViewResultOn = true;

        Back();
        Assert.False(Find("ViewResult").activeSelf);
        Assert.False(ThirdParties.i.b_isViewResultOn);
        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
        Assert.Equal(1, Count("[Ads] Interstitial Show"));
    }

    [Fact]
    public void TeamsClosesTheTeamViewElseGoesToIntro()
    {
        Start();
        Load("IPLTeams");
        Run("call IPLTeams IPLTeamDetail SetTeamDetails 0");

        Back();
        Assert.False(Find("TeamDetail").activeSelf);
        Assert.False(ThirdParties.i.b_isTeamViewOn);
        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
    }

    [Fact]
    public void HistoryAndPointsGoToIntroThroughTheAdUnlessItIsOff()
    {
        Start();
        Load("IPLHistory");
        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
        Assert.Equal(1, Count("[Ads] Interstitial Show"));

        ThirdParties.i.isFullscreenAdActive = 0;
        Load("IPLPoints");
        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
        Assert.Equal(1, Count("[Ads] Interstitial Show"));
    }
}
