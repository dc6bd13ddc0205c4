// The host's part of each scene: just the objects, children and inspector fields that the scripts look up.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    // The leaderboard links; WWW sends them to the game server stand-in (GAME_SERVER).
    const string Server = "http://games.example/iplcricket/";
    static readonly string[] Teams = { "MI", "CSK", "KKR", "RCB", "RR", "DD", "KXIP", "SRH" };

    /// <summary>What an InputField calls when its text changes (its On Value Changed in the inspector).</summary>
    public static readonly Dictionary<InputField, Action> OnEdit = new Dictionary<InputField, Action>();

    /// <summary>Builds the persistent objects, registers every scene and loads IntroScene.</summary>
    public static void Start()
    {
        Host.Build(Persistent);
        Host.AddScene("IntroScene", IntroScene);
        Host.AddScene("TeamSelection", TeamSelection);
        Host.AddScene("MatchSelection", () => Handler());
        foreach (var team in Teams) Host.AddScene(team, PlayScene);
        Host.AddScene("GameOverScene", GameOverScene);
        Host.AddScene("IPLSchedule", Schedule);
        Host.AddScene("IPLTeams", TeamDetail);
        Host.AddScene("IPLHistory", History);
        Host.AddScene("IPLPoints", () => { });
        Application.LoadLevel("IntroScene");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Click(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        var button = Obj(name, parent, active).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    static void Persistent()
    {
        Obj("GameManager").AddComponent<GameManager>().nightBg = Sprites("nightBg")[0];
        var thirdParties = Obj("ThirdParties");
        thirdParties.AddComponent<ThirdParties>().googleAnalytics = thirdParties.AddComponent<GoogleAnalyticsV4>();
        var sound = Obj("SoundManager").AddComponent<SoundManagaer>();
        sound.gameSFX = new[] { "Music", "Click", "BallHit", "Bowled", "Stumps", "Six", "MileStone", "Crowd" }
            .Select(n => Obj(n, sound.gameObject).AddComponent<AudioSource>()).ToArray();
        sound.gameMusicClips = new[] { new AudioClip { name = "IntroMusic1" }, new AudioClip { name = "IntroMusic2" } };
    }

    static GameObject SoundButton()
    {
        var button = Click("SoundButton", null, () => SoundManagaer._obj.soundOnOff()).gameObject;
        Obj("SoundOn", button);
        Obj("SoundOff", button);
        return button;
    }

    // The more-games view, hidden until its button opens it; MoreGamesData stays active to fill its grid.
    static void Handler()
    {
        var handler = Obj("ButtonHandler").AddComponent<ButtonHandler>();
        handler.moreGamesView = Obj("MoreGames", null, false);
        var data = Obj("MoreGamesData").AddComponent<MoreGamesData>();
        data.strip_parent = Obj("MoreGamesGrid", handler.moreGamesView);
        data.m_strip = Host.Prefab(Obj("MoreGameStrip"));
        Label("Name", data.m_strip);
        Obj("Icon", data.m_strip).AddComponent<RawImage>();
        Click("MoreGamesButton", null, handler.ShowScrollView);
    }

    static void IntroScene()
    {
        Obj("Main Camera").AddComponent<Camera>().gameObject.AddComponent<SetViewPort>();
        var slides = Obj("SlideShow").AddComponent<SlideShow>();
        slides._sprites = Sprites("Slide1", "Slide2", "Slide3");
        slides.currentObj = Obj("Slide");
        slides.currentObj.AddComponent<SpriteRenderer>();

        Handler();

        var welcome = Label("WelcomeText", null);
        var register = Obj("EnterName").AddComponent<RegesterUserScreen>();
        register.link_register_user = Server + "register_user";
        register.link_update_score = Server + "update_score";
        register.WelcomeText = welcome.gameObject;
        register.EditButn = Click("EditButton", null, register.EditName).gameObject;
        var input = Obj("NameInput", register.gameObject);
        var field = input.AddComponent<InputField>();
        var box = input.AddComponent<InputBox>();
        box.ipText = input;
        box.dummyObject = Label("Placeholder", input, "Enter your name").gameObject;
        box.continueButn = Click("Continue", register.gameObject, register.ContinueGame, false).gameObject;
        box.requiredText = Label("Required", register.gameObject, "Minimum 3 letters required").gameObject;
        box.welcometext = welcome;
        foreach (var gone in OnEdit.Keys.Where(f => !f).ToList()) OnEdit.Remove(gone);
        OnEdit[field] = () => box.onClickedInputBox(field);
        Click("Close", register.gameObject, register.HideEnterNameBg);

        Leaderboard(false);
    }

    static void Leaderboard(bool gameOver)
    {
        var panel = Obj("Leaderboard");
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(1100f, 0f);
        var grid = Obj("LeaderboardGrid", panel);
        var board = grid.AddComponent<LeaderboardData>();
        board.link_register_user = Server + "register_user";
        board.link_update_score = Server + "update_score";
        board.link_get_leaderboard = Server + "get_leaderboard";
        board.m_leaderboard = panel;
        board._parentLeaderboardData = grid;
        board._btnSprite = Sprites("TabOn")[0];
        board._btnOriginalSprite = Sprites("TabOff")[0];
        if (gameOver) board.teamLeaderboard = Obj("TeamLeaderboard").transform;

        var buttons = Obj("Buttons", panel);
        board.buttonsParent = buttons.transform;
        Label("Title", buttons, "Leaderboard");
        Click("Close", buttons, board.HideLeaderboard);
        Obj("Background", buttons);
        Obj("Frame", buttons);
        Label("Header", buttons, "Rank Name Score Balls");
        var tabs = new (string, UnityAction)[]
        {
            ("Wickets1", () => board.SetWicketWiseLeaderboard(1)), ("Wickets3", () => board.SetWicketWiseLeaderboard(3)),
            ("Wickets5", () => board.SetWicketWiseLeaderboard(5)), ("Daily", () => board.SetTypeWiseLeaderBoard(0)),
            ("Overall", () => board.SetTypeWiseLeaderBoard(1)),
        };
        foreach (var (name, onClick) in tabs)
        {
            var tab = Click(name, buttons, onClick).gameObject;
            tab.AddComponent<Image>();
            Label("Label", tab, name);
        }

        board.youRank = Obj("YourRank", panel);
        foreach (var name in new[] { "Rank", "Name", "Score", "Balls" }) Label(name, board.youRank);
        board.m_strip = Host.Prefab(Obj("LeaderboardStrip"));
        Obj("Background", board.m_strip).AddComponent<Image>();
        foreach (var name in new[] { "Rank", "Name", "Score", "Balls" }) Label(name, board.m_strip);
    }

    static void TeamSelection()
    {
        Obj("TeamSelection").AddComponent<TeamSelection>().soundContainer = SoundButton();
        Obj("TeamContainerNew");
        Handler();
    }

    static void PlayScene()
    {
        Obj("PlayerController").AddComponent<PlayerController>();
        var players = Obj("Players");
        players.AddComponent<PlayerSelection>().players =
            new[] { "IND", "PAK", "AUS", "ENG", "NZ", "SA", "SL", "WI" }.Select(n => Obj(n, players, false)).ToArray();
    }

    static void GameOverScene()
    {
        Obj("GameOver").AddComponent<GameOver>().soundContainer = SoundButton();
        foreach (var name in new[] { "bestScore_1", "bestScore_3", "bestScore_5" }) Label(name, null);
        Handler();
        Leaderboard(true);
    }

    // A strip of the schedule: logos, "vs", venue, time, result, View, match number.
    static GameObject ScheduleRow(string name, GameObject parent)
    {
        var row = Obj(name, parent);
        Obj("Team1", row).AddComponent<Image>();
        Obj("Team2", row).AddComponent<Image>();
        Label("VS", row, "vs");
        Label("Venue", row);
        Label("Time", row);
        Label("Result", row, "", false);
        Obj("View", row, false).AddComponent<Button>();
        Label("MatchNo", row);
        return row;
    }

    static void Schedule()
    {
        var schedule = Obj("IPLSchedule").AddComponent<IPLSchedule>();
        schedule.soundContainer = SoundButton();
        schedule.m_strip = Host.Prefab(ScheduleRow("ScheduleStrip", null));
        schedule.strip_parent = Obj("ScheduleGrid");
        schedule.team_logo = Sprites("CSK", "DD", "KXIP", "KKR", "MI", "RCB", "SRH", "RR", "IPL");
        schedule.resultPopup = Obj("ViewResult", null, false);
        Label("Title", schedule.resultPopup, "Match Result");
        foreach (var name in new[] { "Venue", "Toss", "MOM", "Score1", "Score2", "BestBat1", "BestBat2", "BestBowl1", "BestBowl2", "Result" })
            Label(name, schedule.resultPopup);
    }

    static void TeamDetail()
    {
        var detail = Obj("IPLTeams").AddComponent<IPLTeamDetail>();
        var panel = Obj("TeamDetail", null, false);
        detail.TeamDetails = panel;
        detail.viewRect = panel.GetComponent<RectTransform>();
        detail.teamDetails = new[] { "Team", "Owner", "Coach", "Captain", "Best", "Venue" }.Select(n => Label(n, panel)).ToArray();
        detail.TeamLogo = Obj("Logo", panel).AddComponent<Image>();
        detail.teamLogoList = Sprites("CSK", "MI", "SRH", "RCB", "KKR", "KXIP", "DD", "RR", "IPL");
        var squad = Obj("Squad", panel);
        detail.playerNames = Enumerable.Range(1, 8).Select(i => Label("Player" + i, squad)).ToArray();
        detail.fixturesParent = Obj("Fixtures", panel);
        for (int i = 0; i < 6; i++) ScheduleRow("Fixture", detail.fixturesParent);
    }

    static void History()
    {
        var history = Obj("IPLHistory").AddComponent<IPLHistory>();
        history._parent = Obj("HistoryGrid");
        history._scorllRect = history._parent.GetComponent<RectTransform>();
        history._historyStrip = Host.Prefab(Obj("HistoryStrip"));
        foreach (var name in new[] { "Winner", "RunnerUp", "Season", "Result" }) Label(name, history._historyStrip);
    }
}
