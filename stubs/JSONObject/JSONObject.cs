// Replacement for JSONObject (the request bodies of the leaderboard calls): fields in order, ToString as JSON text.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    public enum Type { OBJECT }

    readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();

    public JSONObject() { }
    public JSONObject(Type t) { }

    public void AddField(string name, string val) => fields.Add(new KeyValuePair<string, object>(name, val));
    public void AddField(string name, int val) => fields.Add(new KeyValuePair<string, object>(name, val));

    public override string ToString() =>
        "{" + string.Join(",", fields.Select(f => JsonSerializer.Serialize(f.Key) + ":" + JsonSerializer.Serialize(f.Value))) + "}";
}
