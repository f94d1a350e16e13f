// Stands in for the LitJSON copy bundled with the SmartFox client (SFSLitJson); parsing is System.Text.Json's.
using System.Text.Json;

namespace SFSLitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json) => new JsonData(JsonSerializer.Deserialize<JsonElement>(json));
    }

    /// <summary>A parsed JSON value: index arrays by int and objects by key, then cast to the scalar's type.</summary>
    public class JsonData
    {
        readonly JsonElement element;

        internal JsonData(JsonElement element)
        {
            this.element = element;
        }

        public JsonData this[int index] => new JsonData(element[index]);
        public JsonData this[string key] => new JsonData(element.GetProperty(key));

        /// <summary>Elements of an array, or properties of an object.</summary>
        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                int count = 0;
                foreach (JsonProperty property in element.EnumerateObject()) count++;
                return count;
            }
        }

        public static explicit operator int(JsonData data) => data.element.GetInt32();
        public static explicit operator double(JsonData data) => data.element.GetDouble();
        public static explicit operator bool(JsonData data) => data.element.GetBoolean();
        public static explicit operator string(JsonData data) => data.element.GetString();

        public override string ToString() => element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
    }
}
