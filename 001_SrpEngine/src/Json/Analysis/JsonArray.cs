/*
 * Holds an ordered list of elements as a JSON array. ToString prints "[...]" with the elements
 * comma-separated, quoting string values the way JsonObject does. Equality compares the counts
 * and then the elements pairwise, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Json.Analysis {
    /// <summary>
    /// Json array.
    /// </summary>
    public class JsonArray : JsonElement, IEquatable< JsonArray> {
        #region 属性

        private readonly List<JsonElement> _elements;

        #endregion

        #region 构造

        public JsonArray() {
            _elements = new List<JsonElement>();
        }

        #endregion

        #region 方法

        /// <summary>
        /// 元素的数量
        /// </summary>
        public int Count {
            get {
                return _elements.Count;
            }
        }

        /// <summary>
        /// 按下标取元素，越界时抛异常
        /// </summary>
        /// <param name="index"></param>
        public JsonElement this[int index] {
            get {
                return _elements[index];
            }
        }

        /// <summary>
        /// 在末尾增加一个元素
        /// </summary>
        /// <param name="element"></param>
        public void Add(JsonElement element) {
            _elements.Add(element);
        }

        #endregion

        #region 继承

        public override string ToString() {
            return "[" + String.Join(",", _elements.Select(ConvertJsonStr)) + "]";
        }

        private static string ConvertJsonStr(JsonElement element) {
            // As in JsonObject: only JsonString prints bare, so it gets the quotes here.
            if (element is JsonString) {
                return "\"" + JsonObject.EscapeJsonStr(element.ToString()) + "\"";
            } else {
                return element.ToString();
            }
        }

        public bool Equals(JsonArray other) {
            if ( other == null) {
                return false;
            }
            if (ReferenceEquals( this, other)) {
                return true;
            }
            if (other.Count != Count) {
                return false;
            }
            for (int i = 0; i < _elements.Count; i++) {
                if (!Equals(_elements[i], other._elements[i])) {
                    return false;
                }
            }
            return true;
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
            return Equals(( JsonArray) obj);
        }

        public override int GetHashCode() {
            return _elements.Aggregate(Count, (current, element) => current * 31 + (element?.GetHashCode() ?? 0));
        }

        #endregion
    }
}
