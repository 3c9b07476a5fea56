/*
 * Defines the abstract base of the JSON element tree and its null element. JsonNull always prints
 * as null. Any two JsonNull instances compare equal and share one hash code, because the typed
 * Equals only checks that the other is non-null.
 */
using System;

namespace Json.Analysis {
    public abstract class JsonElement {
        #region 构造

        /// <summary>
        /// Protected, so elements can only be created through subclasses.
        /// </summary>
        protected JsonElement() {
        }

        #endregion
    }

    /// <summary>
    /// Json null .
    /// </summary>
    public class JsonNull : JsonElement, IEquatable< JsonNull> {

        #region 继承

        public override string ToString() {
            return "null";
        }   

        public bool Equals(JsonNull other) {
            return other != null;
        }

        public override bool Equals(object obj) {
            if ( obj == null) {
                return false;
            }
            if (ReferenceEquals( this, obj)) {
                return true;
            }
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals(( JsonNull) obj);
        }

        public override int GetHashCode() {
            return "null".GetHashCode();
        }

        #endregion
    }
}
