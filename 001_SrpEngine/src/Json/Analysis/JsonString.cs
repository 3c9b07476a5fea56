/*
 * Holds a raw string. ToString returns it unquoted, so JsonObject adds the quotes when
 * serialising.
 */
namespace Json.Analysis {
     /// <summary>
    /// jsonString
    /// </summary>
    public class JsonString : JsonElement {
        public JsonString(string value) {
            Value = value;
        }

        public string Value { get ; set ; }

        public override string ToString() {
            return Value;
        }
    }
}
