/*
 * Wraps a bool as a JSON boolean element. ToString prints the JSON literals true and false, so
 * JsonObject and JsonArray can serialise it as it is.
 */
using System;

namespace Json.Analysis {
    /// <summary>
    /// Json boolean.
    /// </summary>
    public class JsonBoolean : JsonElement, IEquatable< JsonBoolean> {
        #region 构造

        public JsonBoolean(bool value) {
            Value = value;
        }

        #endregion

        #region 属性

        public bool Value { get ; set ; }

        #endregion

        #region 继承

        public override string ToString() {
            return Value ? "true" : "false";
        }

        public bool Equals(JsonBoolean other) {
            if ( other == null) {
                return false;
            }
            return Value == other.Value;
        }

        public override bool Equals(object obj) {
            if ( obj == null) {
                return false;
            }
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals(( JsonBoolean) obj);
        }

        public override int GetHashCode() {
            return Value.GetHashCode();
        }

        #endregion
    }
}
