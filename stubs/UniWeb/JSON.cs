// Stand-in for the JSON helper class shipped with the HTTP request library: decodes JSON text into
// Hashtable / ArrayList / string / int (long when too big) / double / bool / null via JsonDocument.
// An object's Hashtable enumerates its fields in the text's order (callers read a row field by field).
using System.Collections;
using System.Collections.Specialized;
using System.Text.Json;

public class JSON
{
    public static object JsonDecode(string json, ref bool success)
    {
        try
        {
            using var doc = JsonDocument.Parse(json ?? "");
            success = true;
            return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            success = false;
            return null;
        }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new InOrder();
                foreach (var p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (var item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number:
                if (e.TryGetInt32(out int i)) return i;
                if (e.TryGetInt64(out long l)) return l;
                return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    class InOrder : Hashtable
    {
        readonly OrderedDictionary order = new OrderedDictionary();
        public override object this[object key] { get => base[key]; set { base[key] = value; order[key] = value; } }
        public override IDictionaryEnumerator GetEnumerator() => order.GetEnumerator();
    }
}
