using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, from a fresh engine, with the log captured.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    GameServer server;
    string folder;

    /// <summary>What the game server stand-in answers, by file; a test changes it before StartOnline.</summary>
    protected readonly Dictionary<string, string> Content = new Dictionary<string, string>
    {
        ["iplhistory.json"] = """{"winners":[{"season":"2015","winner":"Mumbai Indians","runnerup":"Chennai Super Kings","result":"MI won by 41 runs"}]}""",
        ["iplfixture2015.json"] = """{"IPL":[{"current_match":2,"match_no":1,"team1":"Kolkata","team2":"Mumbai","venue":"Kolkata","time":"8 Apr","result":"KKR won"},{"match_no":2,"team1":"Chennai","team2":"Delhi","venue":"Chennai","time":"9 Apr","result":"NA"},{"match_no":3,"team1":"Punjab","team2":"Rajasthan","venue":"Pune","time":"10 Apr","result":"NA"},{"match_no":4,"team1":"Mumbai","team2":"Chennai","venue":"Mumbai","time":"11 Apr","result":"NA"}]}""",
        ["viewresult.json"] = """{"viewresult":[{"toss":"KKR","MOM":"Gautam Gambhir","inn-1":{"score":"MI 168/3","BestBat":"Rohit Sharma","BestBowl":"Morne Morkel"},"inn-2":{"score":"KKR 170/3","BestBat":"Gautam Gambhir","BestBowl":"Harbhajan Singh"}}]}""",
        ["iplteamdetail.json"] = """{"teamdetail":[{"team":"CSK","owner":"India Cements","coach":"Stephen Fleming","captain":"MS Dhoni","best":"Champions","venue":"Chennai","squad":["MS Dhoni"]}]}""",
        ["bn.json"] = """{"Badwords":["idiot"],"Naughtywords":["dog"]}""",
        ["ps.json"] = """{"result":{"success":true,"packages":[{"package_id":"com.example.superover","game_name":"Super Over"}]}}""",
        ["moregames.json"] = """{"games":[{"game_Image":"http://content.example/a.png","game_Name":"Game A"},{"game_Image":"http://content.example/b.png","game_Name":"Game B"}]}""",
        ["a.png"] = "", ["b.png"] = "",
        ["android_iplcricket.json"] = """{"result":{"success":true,"interstitial_freq":4,"cur_ver":1.1,"isBannerActiveOutgame":0,"isFullscreenAdActive":1,"isDefaultMusicOn":0,"isSaveMeOn":1,"wicket1Limit":400,"leaderboard_id1":"LB1","games":[{"game_Name":"Super Over"}]}}""",
    };

    protected GameTest()
    {
        Host.Reset();
        Scenes.OnEdit.Clear();
        ThirdParties.bannerView = null;
        ThirdParties.interstitial = null;
        Application.internetReachability = NetworkReachability.NotReachable;
        (Screen.width, Screen.height, Screen.dpi) = (1280, 720, 320f);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Console.SetOut(log);
    }

    /// <summary>Starts offline: the persistent objects, then IntroScene and its first frame.</summary>
    protected static void Start()
    {
        Scenes.Start();
        Frames(0.1f);
    }

    /// <summary>Starts online, with the game server stand-in on this machine answering Content.</summary>
    protected void StartOnline()
    {
        folder = Directory.CreateTempSubdirectory("iplcricket").FullName;
        foreach (var file in Content) File.WriteAllText(Path.Combine(folder, file.Key), file.Value);
        server = new GameServer(folder);
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Scenes.Start();
        Frames(0.5f);
    }

    protected static void Frames(float seconds) => Host.RunFrames((int)Math.Round(seconds / 0.1f), 0.1f);

    protected static void Load(string scene, float seconds = 0.5f)
    {
        Application.LoadLevel(scene);
        Frames(seconds);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static GameObject Find(string name) => Program.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected static Vector2 Position(string name) => Find(name).GetComponent<RectTransform>().anchoredPosition;

    protected string Logged => log.ToString();

    protected int Count(string line) => log.ToString().Split(line).Length - 1;

    public virtual void Dispose()
    {
        Console.SetOut(console);
        server?.Dispose();
        if (folder != null) Directory.Delete(folder, true);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
    }
}
