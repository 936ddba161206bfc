// Stands in for the SimpleJSON library: a node of a parsed tree, read by key and as text.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        JSONNode(JsonNode node)
        {
            this.node = node;
        }

        internal static JSONNode Wrap(JsonNode node)
        {
            return node == null ? null : new JSONNode(node);
        }

        // A missing key, or a node that is no object, gives null.
        public JSONNode this[string aKey]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                JsonNode child;
                if (obj == null || !obj.TryGetPropertyValue(aKey, out child))
                {
                    return null;
                }
                return child == null ? new JSONNode(null) : new JSONNode(child);
            }
        }

        // Strings give their text, numbers and booleans their literal, JSON null "null",
        // objects and arrays "".
        public string Value
        {
            get
            {
                if (node == null)
                {
                    return "null";
                }
                JsonValue value = node as JsonValue;
                if (value == null)
                {
                    return "";
                }
                return value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
            }
        }
    }
}
