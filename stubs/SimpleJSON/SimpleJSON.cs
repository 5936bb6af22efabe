// Replaces the SimpleJSON library (JSON.Parse, JSONNode); the parsing is done by System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static JSONNode Parse(string aJSON)
        {
            string text = aJSON.Trim();
            // Like SimpleJSON, a bare token (no object, array or quotes) is read as a single value.
            if (text.Length == 0 || (text[0] != '{' && text[0] != '[' && text[0] != '"'))
                return JSONNode.Token(text);
            // Malformed JSON throws a JsonException here, where SimpleJSON's own parser reads such
            // text more leniently.
            using (JsonDocument doc = JsonDocument.Parse(text, Options))
                return JSONNode.From(doc.RootElement);
        }
    }

    public class JSONNode
    {
        enum Kind { Missing, Null, String, Number, Bool, Array, Object }

        // A looked-up key or index that is not there; it equals null.
        static readonly JSONNode Missing = new JSONNode(Kind.Missing, null);

        readonly Kind kind;
        readonly string text;
        List<JSONNode> list;
        Dictionary<string, JSONNode> dict;

        JSONNode(Kind kind, string text)
        {
            this.kind = kind;
            this.text = text;
        }

        internal static JSONNode Token(string token)
        {
            string lower = token.ToLowerInvariant();
            if (lower == "true" || lower == "false") return new JSONNode(Kind.Bool, lower);
            if (lower == "null") return new JSONNode(Kind.Null, "null");
            double d;
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return new JSONNode(Kind.Number, d.ToString(CultureInfo.InvariantCulture));
            return new JSONNode(Kind.String, token);
        }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONNode o = new JSONNode(Kind.Object, null) { dict = new Dictionary<string, JSONNode>() };
                    foreach (JsonProperty p in e.EnumerateObject())
                        o.dict[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JSONNode a = new JSONNode(Kind.Array, null) { list = new List<JSONNode>() };
                    foreach (JsonElement item in e.EnumerateArray())
                        a.list.Add(From(item));
                    return a;
                case JsonValueKind.String:
                    return new JSONNode(Kind.String, e.GetString());
                case JsonValueKind.Number:
                    return new JSONNode(Kind.Number, e.GetDouble().ToString(CultureInfo.InvariantCulture));
                case JsonValueKind.True:
                    return new JSONNode(Kind.Bool, "true");
                case JsonValueKind.False:
                    return new JSONNode(Kind.Bool, "false");
                default:
                    return new JSONNode(Kind.Null, "null");
            }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                return dict != null && aKey != null && dict.TryGetValue(aKey, out node) ? node : Missing;
            }
            // A missing key's node takes nothing either: node["a"]["b"] = x with no "a" is lost,
            // where SimpleJSON's lazy node adds "a" to its parent as a new object.
            set
            {
                // Only an object takes keys; on any other node the assignment does nothing, as in SimpleJSON.
                if (dict != null)
                    dict[aKey] = value ?? new JSONNode(Kind.Null, "null");
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (list != null)
                    return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : Missing;
                if (dict != null && aIndex >= 0 && aIndex < dict.Count)
                {
                    foreach (JSONNode node in dict.Values)
                        if (aIndex-- == 0) return node;
                }
                return Missing;
            }
        }

        public int Count { get { return list != null ? list.Count : dict != null ? dict.Count : 0; } }

        // Leaves give their text ("true", "null", numbers in invariant form); objects, arrays and missing keys give "".
        public string Value { get { return text ?? ""; } }

        // Numbers and numeric strings; anything else gives 0.
        double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
        }

        public float AsFloat { get { return (float)AsDouble; } }

        public int AsInt { get { return (int)AsDouble; } }

        bool IsNull { get { return kind == Kind.Missing || kind == Kind.Null; } }

        // The object's key/value pairs; an array gives its items with empty keys.
        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            if (dict != null)
                foreach (KeyValuePair<string, JSONNode> pair in dict) yield return pair;
            else if (list != null)
                foreach (JSONNode node in list) yield return new KeyValuePair<string, JSONNode>("", node);
        }

        // Compact JSON: strings come back quoted.
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        void Write(StringBuilder sb)
        {
            switch (kind)
            {
                case Kind.Object:
                    sb.Append('{');
                    bool first = true;
                    foreach (KeyValuePair<string, JSONNode> pair in dict)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        Quote(sb, pair.Key);
                        sb.Append(':');
                        pair.Value.Write(sb);
                    }
                    sb.Append('}');
                    break;
                case Kind.Array:
                    sb.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        list[i].Write(sb);
                    }
                    sb.Append(']');
                    break;
                case Kind.String:
                    Quote(sb, text);
                    break;
                case Kind.Missing:
                    sb.Append("null");
                    break;
                default:
                    sb.Append(text);
                    break;
            }
        }

        static void Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // A string argument is compared with the node's text (the callers test e.g. result[0].Equals("-1")).
        public override bool Equals(object obj)
        {
            string s = obj as string;
            // A number or bool node here also matches its text (a number -1 equals "-1"), where
            // SimpleJSON matches a string argument only against a string node.
            if (s != null)
                return (kind == Kind.String || kind == Kind.Number || kind == Kind.Bool) && text == s;
            // Two separate nodes count as equal here only when they are the same object, where
            // SimpleJSON compares two strings or two numbers by their values.
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            JSONNode bNode = b as JSONNode;
            bool bNull = b == null || (!ReferenceEquals(bNode, null) && bNode.IsNull);
            if (aNull || bNull) return aNull && bNull;
            return a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        public static implicit operator int(JSONNode d) { return d == null ? 0 : d.AsInt; }
    }
}
