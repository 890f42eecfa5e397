// Stand-in for the SimpleJSON library, which no registry serves: the members that GetJSON calls,
// reading the text with System.Text.Json.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>
        /// Parses objects, arrays, strings, numbers, true, false and null; an empty text gives null.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
                return null;
            return new JSONNode(JsonDocument.Parse(aJSON).RootElement);
        }
    }

    /// <summary>
    /// A value of the document; a key or index that is not there gives a node with no value.
    /// </summary>
    public class JSONNode
    {
        readonly JsonElement valor;

        internal JSONNode(JsonElement valor) { this.valor = valor; }

        public JSONNode this[string aKey] =>
            valor.ValueKind == JsonValueKind.Object && valor.TryGetProperty(aKey, out var hijo) ? new JSONNode(hijo) : new JSONNode(default);

        public JSONNode this[int aIndex] =>
            valor.ValueKind == JsonValueKind.Array && aIndex < valor.GetArrayLength() ? new JSONNode(valor[aIndex]) : new JSONNode(default);

        public int Count => valor.ValueKind switch
        {
            JsonValueKind.Array => valor.GetArrayLength(),
            JsonValueKind.Object => valor.EnumerateObject().Count(),
            _ => 0,
        };

        public string Value => valor.ValueKind switch
        {
            JsonValueKind.Undefined => null,
            JsonValueKind.String => valor.GetString(),
            _ => valor.GetRawText(),
        };

        public int AsInt => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var numero) ? (int)numero : 0;

        public static implicit operator string(JSONNode d) => d?.Value;
        public static implicit operator int(JSONNode d) => d.AsInt;
    }
}
