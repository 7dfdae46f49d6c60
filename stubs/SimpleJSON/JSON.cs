// Stand-in for SimpleJSON (library not available here): JSON.Parse and JSONNode, with the parsing handed on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JToken.Parse(aJSON));
    }

    public class JSONNode
    {
        readonly JToken token;

        internal JSONNode(JToken token) => this.token = token;

        // A missing key gives a node that is neither number, string nor object.
        public JSONNode this[string aKey] => new JSONNode(token is JObject o ? o[aKey] : null);

        public bool IsNumber => token != null && (token.Type == JTokenType.Integer || token.Type == JTokenType.Float);
        public bool IsString => token != null && token.Type == JTokenType.String;
        public bool IsObject => token is JObject;

        // The elements of an array, or the values of an object.
        public IEnumerable<JSONNode> Children
        {
            get
            {
                if (token is JArray a)
                    foreach (var t in a) yield return new JSONNode(t);
                else if (token is JObject o)
                    foreach (var p in o.Properties()) yield return new JSONNode(p.Value);
            }
        }

        internal string Value => token is JValue v && v.Value != null ? System.Convert.ToString(v.Value, CultureInfo.InvariantCulture) : "";

        double AsDouble => IsNumber ? token.Value<double>()
            : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

        public int AsInt => (int)AsDouble;

        public static implicit operator string(JSONNode d) => d?.Value;
        public static implicit operator int(JSONNode d) => d == null ? 0 : d.AsInt;
        public static implicit operator float(JSONNode d) => d == null ? 0 : (float)d.AsDouble;

        public override string ToString() => token?.ToString(Newtonsoft.Json.Formatting.None) ?? "";
    }
}
