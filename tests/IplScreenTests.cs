using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IplScreenTests : GameTest
{
    static string Logo(string name) => Find(name).GetComponent<Image>().sprite.name;

    [Fact]
    public void HistoryFallsBackToResourcesOffline()
    {
        Start();
        Load("IPLHistory");

        Assert.Equal(8, Find("HistoryGrid").transform.childCount);
        Assert.Equal("Rajasthan Royals", TextOf("HistoryGrid/0/Winner"));
        Assert.Equal("Chennai Super Kings", TextOf("HistoryGrid/7/RunnerUp"));
        Assert.Equal("2015", TextOf("HistoryGrid/7/Season"));
        Assert.Equal(63f * 4, Find("HistoryGrid").GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void HistoryComesFromTheServerOnceOnline()
    {
        StartOnline();
        Load("IPLHistory");
        Load("IntroScene");
        Load("IPLHistory");

        Assert.Equal(1, Find("HistoryGrid").transform.childCount);
        Assert.Equal("MI won by 41 runs", TextOf("HistoryGrid/0/Result"));
        Assert.Equal(1, Count("IPL History Data Success"));
    }

    [Fact]
    public void HistoryFallsBackToResourcesWhenTheServerFails()
    {
        Content.Remove("iplhistory.json");
        StartOnline();
        Load("IPLHistory");
        Assert.Equal(8, Find("HistoryGrid").transform.childCount);
    }

    [Fact]
    public void ScheduleAtStartIsReadFromResourcesOffline()
    {
        Start();
        Assert.Equal(12, ThirdParties.i.iplScheduleList.Count);
        Assert.Equal("Kolkata", ThirdParties.i.iplScheduleList[0].team1);
        Assert.Equal(0, ThirdParties.i.Current_Match);
    }

    [Fact]
    public void ScheduleShowsEachMatchOnceWithLogosAndVenueTimeOrResult()
    {
        Start();
        Load("IPLSchedule");
        Load("IntroScene");
        Load("IPLSchedule");

        Assert.Equal(12, ThirdParties.i.iplScheduleList.Count);
        Assert.Equal(12, Find("ScheduleGrid").transform.childCount);
        Assert.Equal("KKR", Logo("ScheduleGrid/0/Team1"));
        Assert.Equal("MI", Logo("ScheduleGrid/0/Team2"));
        Assert.Equal("DD", Logo("ScheduleGrid/1/Team2"));
        Assert.Equal("KKR won by 7 wickets", TextOf("ScheduleGrid/0/Result"));
        Assert.True(Find("ScheduleGrid/0/Result").activeSelf);
        Assert.False(Find("ScheduleGrid/0/Venue").activeSelf);
        Assert.True(Find("ScheduleGrid/0/0").activeSelf);
        Assert.Equal("Wankhede Stadium, Mumbai", TextOf("ScheduleGrid/6/Venue"));
        Assert.Equal("12 Apr 2015, 8:00 PM", TextOf("ScheduleGrid/6/Time"));
        Assert.False(Find("ScheduleGrid/6/Result").activeSelf);
        Assert.Equal("12", TextOf("ScheduleGrid/11/MatchNo"));

        Run("click ScheduleGrid/0/0");
        Assert.Contains("[Toast] Unable To View Result", Logged);
        Assert.False(Find("ViewResult").activeSelf);
    }

    [Fact]
    public void ScheduleOnlineScrollsToTheCurrentMatchAndViewShowsTheResult()
    {
        StartOnline();
        Load("IPLSchedule");

        Assert.Equal(1, ThirdParties.i.Current_Match);
        Assert.Equal(4, Find("ScheduleGrid").transform.childCount);
        Assert.Equal(88f, Position("ScheduleGrid").y);

        Run("click ScheduleGrid/0/0");
        Assert.True(Find("ViewResult").activeSelf);
        Assert.True(ThirdParties.i.b_isViewResultOn);
        Assert.Equal("Venue: Kolkata", TextOf("ViewResult/Venue"));
        Assert.Equal("Toss: KKR", TextOf("ViewResult/Toss"));
        Assert.Equal("Player of the match: Gautam Gambhir", TextOf("ViewResult/MOM"));
        Assert.Equal("KKR 170/3", TextOf("ViewResult/Score2"));
        Assert.Equal("KKR won", TextOf("ViewResult/Result"));
    }

    [Fact]
    public void TeamDetailsOfflineShowOwnerSquadLogoAndTheTeamsFixtures()
    {
        Start();
        Load("IPLTeams");
        Run("call IPLTeams IPLTeamDetail SetTeamDetails 0", "call IPLTeams IPLTeamDetail SetTeamDetails 1");

        Assert.True(Find("TeamDetail").activeSelf);
        Assert.True(ThirdParties.i.b_isTeamViewOn);
        Assert.Equal("MI", TextOf("TeamDetail/Team"));
        Assert.Equal("Owner: Reliance Industries", TextOf("TeamDetail/Owner"));
        Assert.Equal("Captain: Rohit Sharma", TextOf("TeamDetail/Captain"));
        Assert.Equal("Venue: Wankhede Stadium, Mumbai", TextOf("TeamDetail/Venue"));
        Assert.Equal("Rohit Sharma", TextOf("Squad/Player1"));
        Assert.Equal("MI", Find("TeamDetail/Logo").GetComponent<Image>().sprite.name);
        Assert.Equal("KKR won by 7 wickets", TextOf("Fixtures/0/Result"));
        Assert.Equal("Wankhede Stadium, Mumbai", TextOf("Fixtures/1/Venue"));
        Assert.True(Find("Fixtures/1/Venue").activeSelf);
        Assert.False(Find("Fixtures/1/Result").activeSelf);
        Assert.Equal("12", TextOf("Fixtures/3/MatchNo"));
        Assert.Equal("CSK", Logo("Fixtures/3/Team2"));

        Run("call IPLTeams IPLTeamDetail SetTeamDetails 2");
        Assert.Equal("", TextOf("Squad/Player6"));
        Assert.False(Find("Fixtures/3").activeSelf);
    }

    [Fact]
    public void TeamDetailsOnlineComeFromTheServer()
    {
        StartOnline();
        Load("IPLTeams");
        Run("call IPLTeams IPLTeamDetail SetTeamDetails 0");

        Assert.Equal("Owner: India Cements", TextOf("TeamDetail/Owner"));
        Assert.Equal("MS Dhoni", TextOf("Squad/Player1"));
        Assert.Equal("CSK", Logo("Fixtures/0/Team1"));
    }

    [Fact]
    public void TeamOpenedWhileTheDownloadIsPendingIsNotLoadedTwice()
    {
        StartOnline();
        Application.LoadLevel("IPLTeams");
        var detail = Find("IPLTeams").GetComponent<IPLTeamDetail>();
        var download = typeof(IPLTeamDetail).GetMethod("LoadTeamDetails", BindingFlags.NonPublic | BindingFlags.Instance);
        detail.StartCoroutine((IEnumerator)download.Invoke(detail, null));
        detail.SetTeamDetails(0);
        Frames(0.5f);

        Assert.Equal(8, ThirdParties.i.iplTeamDetailList.Count);
        Assert.Equal(6, ThirdParties.i.Team_CSK.Count);
    }
}
