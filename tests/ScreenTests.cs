using System;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void TeamSelectionShowsTheBannerJoinsTheSoundButtonAndRestoresTime()
    {
        Start();
        Time.timeScale = 0f;
        Load("TeamSelection");

        Assert.Contains("[Ads] Banner Show", Logged);
        Assert.Same(Find("SoundButton"), SoundManagaer._obj.soundHandler);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TeamSelectionHidesTheBannerWhenRemoteSettingsSaySo()
    {
        StartOnline();
        Load("TeamSelection");
        Assert.DoesNotContain("[Ads] Banner Show", Logged);
    }

    [Fact]
    public void PlaySceneShowsThePlayerOfTheSelectedTeam()
    {
        Start();
        GameManager._obj.SELECTED_TEAM = "AUS";
        Load("MI");

        Assert.True(Find("Players/AUS").activeSelf);
        Assert.False(Find("Players/IND").activeSelf);
    }

    [Fact]
    public void ScreenSizeInWorldUnitsComesFromTheCamera()
    {
        Start();
        Assert.Equal(5f * 1280 / 720, GameManager._obj.SCREEN_SIZE.x, 3);
        Assert.Equal(5f, GameManager._obj.SCREEN_SIZE.y, 3);
    }

    [Fact]
    public void GameStartKeepsOneGameManagerReadsPrefsAndStartsAds()
    {
        PlayerPrefs.SetInt("TOTAL_GAME_SCORE", 740);
        Start();
        var game = GameManager._obj;

        Assert.Equal(740, game.TOTAL_GAME_SCORE);
        int hour = DateTime.Now.Hour;
        Assert.Equal(hour >= 18 || hour <= 6, game.b_nightMode);
        Assert.Contains("[UnityAds] Initialize", Logged);

        Load("TeamSelection");
        Host.Build(() => new GameObject("Another").AddComponent<GameManager>());
        Assert.Same(game, GameManager._obj);
        Assert.True(game);
        Assert.Null(GameObject.Find("Another"));
    }

    [Fact]
    public void ProgressDialogClosesItselfAfterFifteenSeconds()
    {
        Start();
        GameManager._obj.ShowPreloader("Global Leaderboard", "Fetching Leaderboard Data");
        Assert.Contains("[Dialog] progress Global Leaderboard: Fetching Leaderboard Data", Logged);
        int hidden = Count("[Dialog] progress hidden");

        Frames(14.8f);
        Assert.Equal(hidden, Count("[Dialog] progress hidden"));
        Frames(0.4f);
        Assert.Equal(hidden + 1, Count("[Dialog] progress hidden"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Start();
        Load("MI");

        PlayerController._obj.PauseGame();
        Assert.True(GameManager._obj.b_isGamePaused);
        Assert.Equal(0f, Time.timeScale);

        PlayerController._obj.ResumeGame();
        Assert.False(GameManager._obj.b_isGamePaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SlideShowMovesInPausesFiveSecondsMovesOutAndShowsTheNextSprite()
    {
        Start();
        var slide = Find("Slide");
        Assert.Equal("Slide2", slide.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(4f, slide.transform.position.x, 3);
        Assert.Equal(1.78f, slide.transform.localScale.x, 3);

        Frames(5.3f);
        Assert.Equal("Slide2", slide.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, slide.transform.position.x, 3);

        Frames(0.4f);
        Assert.InRange(slide.transform.position.x, 0.1f, 2.9f);
        Frames(1.2f);
        Assert.Equal("Slide3", slide.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, slide.transform.position.x, 3);
    }
}
