// Replacement for SimpleJSON (JSON.Parse, JSONNode), handing the parsing on to System.Text.Json.
// A missing key or index reads as an empty node: Value "", Count 0.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));
    }

    public class JSONNode
    {
        readonly JsonNode node;

        internal JSONNode(JsonNode node) { this.node = node; }

        public JSONNode this[string aKey] => new JSONNode(node is JsonObject o && o.TryGetPropertyValue(aKey, out var v) ? v : null);
        public JSONNode this[int aIndex] => new JSONNode(node is JsonArray a && aIndex >= 0 && aIndex < a.Count ? a[aIndex] : null);
        public int Count => node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0;
        public string Value => node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : string.Empty;
        double AsDouble => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0d;
        public int AsInt => (int)AsDouble;
        public float AsFloat => (float)AsDouble;
        public bool AsBool => bool.TryParse(Value, out var b) ? b : AsInt != 0;

        public static implicit operator string(JSONNode d) => d?.Value;
        public override string ToString() => node?.ToJsonString() ?? string.Empty;
    }
}
