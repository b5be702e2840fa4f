// Stand-in for LitJson (not served by NuGet here): a small replacement over System.Text.Json with only the members TypingPro calls.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
    // A read-only JSON value: enumerate an array's elements, index an object's members, ToString() for the value's text.
    public class JsonData : IEnumerable
    {
        private readonly JsonElement element;

        public JsonData(JsonElement element)
        {
            this.element = element;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(element.GetProperty(key)); }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (JsonElement item in element.EnumerateArray())
            {
                yield return new JsonData(item);
            }
        }

        // A string's content without quotes; a number's, bool's or null's literal text as written.
        public override string ToString()
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }

    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return new JsonData(doc.RootElement.Clone());
            }
        }

        // Objects are written by their public instance fields (and properties); lists as JSON arrays.
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options);
        }
    }
}
