// Stand-in for SimpleJSON (a community JSON reader): JSON.Parse and JSONNode with the members src/ uses, the
// indexers by key and by index, Count, and the conversion to string. Parsing is handed on to System.Text.Json.
// As in SimpleJSON, a key or index that isn't there gives a node with Count 0 that converts to null.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON ?? "", new JsonDocumentOptions { AllowTrailingCommas = true }))
                return new JSONNode(doc.RootElement.Clone());
        }
    }

    public class JSONNode
    {
        private readonly JsonElement element;
        private readonly bool present;

        internal JSONNode(JsonElement element) { this.element = element; present = true; }

        private JSONNode() { }

        private static readonly JSONNode Missing = new JSONNode();

        public JSONNode this[string aKey]
        {
            get
            {
                return present && element.ValueKind == JsonValueKind.Object && aKey != null && element.TryGetProperty(aKey, out JsonElement value)
                    ? new JSONNode(value) : Missing;
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (!present) return Missing;
                if (element.ValueKind == JsonValueKind.Array)
                    return aIndex >= 0 && aIndex < element.GetArrayLength() ? new JSONNode(element[aIndex]) : Missing;
                if (element.ValueKind == JsonValueKind.Object)
                {
                    int i = 0;
                    foreach (JsonProperty p in element.EnumerateObject()) if (i++ == aIndex) return new JSONNode(p.Value);
                }
                return Missing;
            }
        }

        // Items of an array, entries of an object, 0 for anything else.
        public int Count
        {
            get
            {
                if (!present) return 0;
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                if (element.ValueKind == JsonValueKind.Object) { int n = 0; foreach (JsonProperty p in element.EnumerateObject()) n++; return n; }
                return 0;
            }
        }

        // A string's text; a number's or literal's JSON text; an array's or object's JSON; null if missing or null.
        public static implicit operator string(JSONNode d)
        {
            if (ReferenceEquals(d, null) || !d.present || d.element.ValueKind == JsonValueKind.Null) return null;
            return d.element.ValueKind == JsonValueKind.String ? d.element.GetString() : d.element.GetRawText();
        }

        public override string ToString() { return present ? element.GetRawText() : ""; }
    }
}
