// Stand-in for the SimpleJson library (namespace SimpleJson) that Pomelo's .NET client uses:
// JsonObject and the serializer, done with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
    /// <summary>A JSON object: string keys, values of strings, numbers, bools, JsonObject, lists or null.</summary>
    public class JsonObject : Dictionary<string, object>
    {
    }

    public static class SimpleJson
    {
        public static string SerializeObject(object json)
        {
            return JsonSerializer.Serialize(json);
        }

        /// <summary>Objects come back as JsonObject, arrays as List&lt;object&gt;, whole numbers as long, others as double.</summary>
        public static object DeserializeObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return ToValue(doc.RootElement);
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject o = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                        o[p.Name] = ToValue(p.Value);
                    return o;
                case JsonValueKind.Array:
                    List<object> a = new List<object>();
                    foreach (JsonElement i in e.EnumerateArray())
                        a.Add(ToValue(i));
                    return a;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                        return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
