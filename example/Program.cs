// The host's part: starts the game (online with --content DIR, through the game server stand-in; else offline),
// then reads commands from standard input, one a line, and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float Frame = 0.1f;

    const string Help = @"commands:
  load <scene>                         load a scene
  key <key>                            press a key (escape) and run one frame
  run <seconds>                        run frames of 0.1 s
  call <object> <component> <method> [args]   call a public method; args in ""quotes"" when they hold spaces
  set <object> <component> <field> <value>    set a public field
  type <object> <text>                 type into an InputField
  click <object>                       click a Button
  pause on|off, quit                   the application is paused, resumed or quits
  show                                 the active objects with their texts
objects are named by name or by path (Leaderboard/Buttons/Close)";

    public static void Main(string[] args)
    {
        GameServer server = null;
        int content = Array.IndexOf(args, "--content");
        if (content >= 0)
        {
            server = new GameServer(Path.GetFullPath(args[content + 1]));
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        Console.WriteLine(server == null ? "Offline" : "Online: game server stand-in at " + server.Url);
        Scenes.Start();
        Host.RunFrames(1, Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        server?.Dispose();
    }

    public static void Run(string line)
    {
        var matches = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)");
        var words = matches.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        switch (words[0])
        {
            case "load": Application.LoadLevel(words[1]); break;
            case "key": Host.PressKey(Enum.Parse<KeyCode>(words[1], true)); Host.RunFrames(1, Frame); break;
            case "run": Host.RunFrames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame), Frame); break;
            case "click": Find(words[1]).GetComponent<Button>().onClick.Invoke(); break;
            case "pause": Host.Broadcast("OnApplicationPause", words[1] == "on"); break;
            case "quit": Host.Broadcast("OnApplicationQuit"); break;
            case "show": Show(); break;
            case "type":
                var field = Find(words[1]).GetComponent<InputField>();
                field.text = line.Substring(matches[1].Index + matches[1].Length).Trim();
                if (Scenes.OnEdit.TryGetValue(field, out var onEdit)) onEdit();
                break;
            case "call":
                var target = Part(words[1], words[2]);
                var method = target.GetType().GetMethods().First(m => m.Name == words[3] && m.GetParameters().Length == words.Length - 4);
                var values = method.GetParameters().Select((p, i) => Value(words[i + 4], p.ParameterType)).ToArray();
                Console.WriteLine(method.Invoke(target, values) is object result ? "= " + result : "done");
                break;
            case "set":
                var part = Part(words[1], words[2]);
                var member = part.GetType().GetField(words[3]) ?? throw new Exception("no field " + words[3]);
                member.SetValue(part, Value(words[4], member.FieldType));
                break;
            default: Console.WriteLine(Help); break;
        }
    }

    static IEnumerable<(GameObject go, string path)> All() =>
        Host.Roots.ToList().SelectMany(r => Tree(r.transform, r.name));

    static IEnumerable<(GameObject, string)> Tree(Transform t, string path) =>
        new[] { (t.gameObject, path) }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i), path + "/" + t.GetChild(i).name)));

    public static GameObject Find(string name) =>
        All().FirstOrDefault(o => o.path == name || o.path.EndsWith("/" + name)).go ?? throw new Exception("no object " + name);

    static Component[] Parts(GameObject go) => go.transform.GetComponentsInChildren<Component>().Where(c => c.gameObject == go).ToArray();

    static Component Part(string objectName, string type) =>
        Parts(Find(objectName)).FirstOrDefault(c => c.GetType().Name == type) ?? throw new Exception(objectName + " has no " + type);

    static object Value(string text, Type type)
    {
        if (type == typeof(GameObject)) return Find(text);
        if (typeof(Component).IsAssignableFrom(type)) return Part(text, type.Name);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        Console.WriteLine("== " + Application.loadedLevelName + " (timeScale " + Time.timeScale + ") ==");
        foreach (var root in Host.Roots.ToList()) Show(root.transform, 0);
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        var parts = new List<string> { t.name };
        if (t is RectTransform r && (r.anchoredPosition.x != 0f || r.anchoredPosition.y != 0f)) parts.Add("@" + r.anchoredPosition);
        if (t.position.x != 0f || t.position.y != 0f) parts.Add("pos " + t.position);
        if (t.localScale.x != 1f) parts.Add("scale " + t.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (var c in Parts(t.gameObject))
            switch (c)
            {
                case Text text: parts.Add("\"" + text.text + "\"" + (text.color.r == 0f ? "" : " (white)")); break;
                case InputField input: parts.Add("[" + input.text + "]"); break;
                case Button: parts.Add("(button)"); break;
                case Image image when image.sprite: parts.Add("img:" + image.sprite.name); break;
                case RawImage raw when raw.texture: parts.Add("img:" + raw.texture.name); break;
                case SpriteRenderer sprite when sprite.sprite: parts.Add("sprite:" + sprite.sprite.name); break;
                case AudioSource audio: parts.Add((audio.clip ? audio.clip.name + " " : "") + (audio.isPlaying ? "playing" : "stopped") + (audio.mute ? " muted" : "")); break;
            }
        Console.WriteLine(new string(' ', depth * 2) + string.Join(" ", parts));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
