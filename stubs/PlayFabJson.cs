// Stand-in for the PlayFab C# SDK's JSON (PlayFab.Json), which no registry here serves. It hands
// the reading and writing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace PlayFab.Json
{
    /// <summary>
    /// A JSON array: its values as <see cref="PlayFabSimpleJson.DeserializeObject(string)"/> gives them.
    /// </summary>
    public class JsonArray : List<object>
    {
    }

    public static class PlayFabSimpleJson
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// Writes dictionaries as objects, lists as arrays and enum values as their numbers.
        /// </summary>
        public static string SerializeObject(object json)
        {
            return JsonSerializer.Serialize(json, Options);
        }

        /// <summary>
        /// Reads an object as an IDictionary&lt;string, object&gt;, an array as a <see cref="JsonArray"/>,
        /// an integer as a long, any other number as a double, and strings, booleans and null as themselves.
        /// </summary>
        public static object DeserializeObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
                return ToObject(document.RootElement);
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> res = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                        res[property.Name] = ToObject(property.Value);
                    return res;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement value in element.EnumerateArray())
                        array.Add(ToObject(value));
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    if (element.TryGetInt64(out long number))
                        return number;
                    return element.GetDouble();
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
