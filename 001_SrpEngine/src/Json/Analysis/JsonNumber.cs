/*
 * Wraps a double as a JSON number element. Equality and hashing use the double's own Equals and
 * GetHashCode. The object overload reaches the typed Equals only when the runtime types match
 * exactly.
 */
using System;

namespace Json.Analysis {
    /// <summary>
    /// Json number.
    /// </summary>
    public class JsonNumber : JsonElement, IEquatable< JsonNumber> {
        #region 构造

        public JsonNumber(double value) {
            Value = value;
        }

        #endregion

        #region 属性

        /// <summary>
        /// Settable, so changing it after the element is stored in a hashed collection changes that
        /// element's equality and hash.
        /// </summary>
        public double Value { get ; set ; }

        #endregion

        #region 继承

        public override string ToString() {
            return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool Equals(JsonNumber other) {
            if ( other == null) {
                return false;
            }
            if (ReferenceEquals( this, other)) {
                return true;
            }
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj) {
            if ( obj == null) {
                return false;
            }
            if (ReferenceEquals( this, obj)) {
                return true;
            }
            // An exact type comparison means a subclass instance never equals a plain JsonNumber,
            // even with the same Value.
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals(( JsonNumber) obj);
        }

        public override int GetHashCode() {
            return Value.GetHashCode();
        }

        #endregion
    }
}
