// Stands in for the SimpleJSON library: parsing, handed on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        // Malformed text throws, as the callers expect.
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Wrap(JsonNode.Parse(aJSON));
        }
    }
}
