// Stand-in for the game's content and leaderboard server (a game's server is not rebuilt).
// An HttpListener on 127.0.0.1 with a port of its own:
//   GET  .../<file>         answers that file from the content folder given at its start (404 if none)
//   POST .../register_user  {uid,pName}                       -> {"result":true,"data":{"key","dId","name"}}
//   POST .../update_score   {dId,pName,score,ball,hash,level[,daily]} keeps each player's best per level, daily apart
//   POST .../get_leaderboard {dId,level}                      -> the boards best first, with the player's position
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
    class Score { public string name; public int score, balls; }

    readonly HttpListener listener = new HttpListener();
    readonly string contentFolder;
    readonly Dictionary<string, (string dId, string key)> players = new Dictionary<string, (string, string)>();
    readonly Dictionary<string, Dictionary<string, Score>> boards = new Dictionary<string, Dictionary<string, Score>>();

    public string Url { get; }

    public GameServer(string contentFolder)
    {
        this.contentFolder = contentFolder;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            byte[] body = null;
            try { lock (boards) body = Answer(context.Request); }
            catch (Exception e) { body = Encoding.UTF8.GetBytes("{\"result\":false,\"error\":" + JsonSerializer.Serialize(e.Message) + "}"); }
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }

    byte[] Answer(HttpListenerRequest request)
    {
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod != "POST")
        {
            string file = Path.Combine(contentFolder, Path.GetFileName(path));
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
        var body = JsonNode.Parse(new StreamReader(request.InputStream).ReadToEnd()).AsObject();
        string Field(string name) => body[name]?.ToString() ?? string.Empty;
        JsonObject answer = null;
        if (path.EndsWith("/register_user"))
        {
            string uid = Field("uid");
            if (!players.TryGetValue(uid, out var player))
                players[uid] = player = ("d" + (players.Count + 1), Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant());
            answer = new JsonObject { ["result"] = true, ["data"] = new JsonObject { ["key"] = player.key, ["dId"] = player.dId, ["name"] = Field("pName") } };
        }
        else if (path.EndsWith("/update_score"))
        {
            var player = players.Values.FirstOrDefault(p => p.dId == Field("dId"));
            string hash = Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(Field("score") + player.key))).ToLowerInvariant();
            bool valid = player.dId != null && hash == Field("hash");
            if (valid)
            {
                var board = Board(Field("level"), Field("daily") == "1");
                int score = int.Parse(Field("score"));
                if (!board.TryGetValue(player.dId, out var best) || score > best.score)
                    board[player.dId] = new Score { name = Field("pName"), score = score, balls = int.Parse(Field("ball")) };
            }
            answer = new JsonObject { ["result"] = valid };
        }
        else if (path.EndsWith("/get_leaderboard"))
        {
            var overall = Ranked(Board(Field("level"), false));
            var daily = Ranked(Board(Field("level"), true));
            answer = new JsonObject
            {
                ["result"] = true,
                ["data"] = new JsonObject
                {
                    ["leaderboard"] = Rows(overall), ["leaderboardDaily"] = Rows(daily),
                    ["position"] = Position(overall, Field("dId")), ["positionDaily"] = Position(daily, Field("dId")),
                },
            };
        }
        return answer == null ? null : Encoding.UTF8.GetBytes(answer.ToJsonString());
    }

    Dictionary<string, Score> Board(string level, bool daily)
    {
        string id = level + (daily ? "/" + DateTime.Now.ToString("yyyy-MM-dd") : string.Empty);
        if (!boards.TryGetValue(id, out var board)) boards[id] = board = new Dictionary<string, Score>();
        return board;
    }

    static List<KeyValuePair<string, Score>> Ranked(Dictionary<string, Score> board) =>
        board.OrderByDescending(p => p.Value.score).ThenBy(p => p.Value.balls).ToList();

    static JsonObject Row(Score s) => new JsonObject { ["name"] = s.name, ["highscore"] = s.score, ["balls"] = s.balls };

    static JsonArray Rows(List<KeyValuePair<string, Score>> ranked) => new JsonArray(ranked.Select(p => (JsonNode)Row(p.Value)).ToArray());

    // A player with no score yet stands after everyone, with 0.
    static JsonArray Position(List<KeyValuePair<string, Score>> ranked, string dId)
    {
        int index = ranked.FindIndex(p => p.Key == dId);
        var row = Row(index < 0 ? new Score() : ranked[index].Value);
        row["rank"] = index < 0 ? ranked.Count + 1 : index + 1;
        return new JsonArray(row);
    }

    public void Dispose() => listener.Close();
}
