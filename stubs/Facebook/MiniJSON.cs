// Stands in for the social SDK's bundled MiniJSON parser: hands on to System.Text.Json and gives
// Dictionary<string,object>, List<object>, string, long/double, bool and null, as its callers cast.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            using var doc = JsonDocument.Parse(json);
            return Convert(doc.RootElement);
        }

        static object Convert(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Convert).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.TryGetInt64(out long l) ? l : (object)e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}
