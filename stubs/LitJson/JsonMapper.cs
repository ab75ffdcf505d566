// Stand-in for LitJson, which no registry serves here: JsonMapper.ToObject and JsonData as the game reads them,
// with the parsing handed to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    /// <summary>
    /// Turns JSON text into a JsonData tree.
    /// </summary>
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement);
        }
    }

    /// <summary>
    /// One JSON value: an object, an array, a number or a string.
    /// </summary>
    public class JsonData
    {
        private readonly JsonElement element;

        internal JsonData(JsonElement element)
        {
            this.element = element;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(element.GetProperty(key)); }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(element[index]); }
        }

        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count(); }
        }

        public override string ToString()
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }
}
