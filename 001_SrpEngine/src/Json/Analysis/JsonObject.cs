/*
 * Implements a JSON object as a string-keyed dictionary of elements, keeping all storage in a
 * private Dictionary. The indexer returns null for an absent key, while Add throws on a duplicate
 * key. GetValue walks a path of keys through nested objects, and GetArrayValue narrows that result
 * to an array. Equality compares the key sets and the values one by one. ToString serialises
 * recursively by calling each child's ToString, quoting keys and string values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Json.Analysis {
     /// <summary>
    /// Json object.
    /// </summary>
    public class JsonObject : JsonElement, IDictionary<string, JsonElement>, IEquatable<JsonObject> {
        #region 属性

        /// <summary>
        /// The only backing store, and every dictionary member reads or writes it, so insertion and
        /// lookup follow Dictionary's rules with the default string comparer.
        /// </summary>
        private readonly Dictionary<string, JsonElement> _propertyMap;

        #endregion

        #region 构造

        public JsonObject() {
            _propertyMap = new Dictionary<string, JsonElement>();
        }

        #endregion

        #region 实现IDictionary接口

        /// <summary>
        /// 是否包含指定的key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key) {
            return _propertyMap.ContainsKey(key);
        }

        /// <summary>
        /// 增加一个值
        /// 不带的情况增加；
        /// 存在则会抛异常
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, JsonElement value) {
            _propertyMap.Add(key, value);
        }

        public bool Remove(string key) {
            return _propertyMap.Remove(key);
        }

        /// <summary>
        /// 使用key word，得到元素
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(string key, out JsonElement value) {
            return _propertyMap.TryGetValue(key, out value);
        }

        /// <summary>
        /// 重载[]
        /// </summary>
        /// <param name="name"></param>
        public JsonElement this[string name] {
            // Returns null instead of throwing when the key is absent, so callers cannot tell a
            // missing key from a stored null.
            get {
                if (_propertyMap.ContainsKey(name)) {
                    return _propertyMap[name];
                }
                return null;
            }
            // Adds a new key or overwrites an existing one, unlike Add, which throws for an
            // existing key.
            set {
                _propertyMap[name] = value;
            }
        }

        /// <summary>
        /// 使用%{ keys中第一个元素} 开始递归取JsonKeyValue的ValueMap，并返回jsonMessage
        /// </summary>
        /// <param name="keys"> 根据indexs做值 比如keys[0],root,keys[1]就是 root[keys[0]],root[keys[0]][keys[1]],</param>
        /// <returns></returns>
        public JsonElement GetValue(params string[] keys) {
            // Each key goes down one level. With keys a, b, c, the elements root[a] and root[a][b]
            // must be objects, and root[a][b][c] may be any element. An empty keys array returns
            // null, and so does any missing key.
            JsonObject currentObject = this;
            JsonElement result = null;
            for (int i = 0; i < keys.Length; i++) {
                string key = keys[i];
                if (currentObject._propertyMap.ContainsKey(key)) {
                    result = currentObject._propertyMap[key];
                    if (result is JsonObject) {
                        currentObject = ( JsonObject) result;
                    } else if (i < keys.Length - 1) {
                        return null;
                    }
                } else {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// 根据key值找 是否存在， 是则返回它的value  
        /// </summary>
        /// <param name="keys"> 根据indexs做值 比如keys[0],root,keys[1]就是 root[keys[0]],root[keys[0]][keys[1]],</param>
        public JsonArray GetArrayValue(params string[] keys) {
            JsonElement element = GetValue(keys);
            // Null also when the path is missing or ends at an element that is not an array.
            if (element is JsonArray) {
                return ( JsonArray) element;
            }
            return null;
        }


        /// <summary>
        /// key的数量
        /// </summary>
        public int Count {
            get {
                return _propertyMap.Count;
            }
        }

        public bool IsReadOnly { get { return false; } }

        public bool Equals( JsonObject other) {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // With equal counts, finding every key of this object in the other with an equal value
            // proves that both hold the same key set.
            if (other.Count != Count) {
                return false;
            }
            foreach (var item in _propertyMap) {
                // Child values are compared through each element type's own Equals, so nested
                // objects are compared recursively.
                if (!other.TryGetValue(item.Key, out var otherValue) || !Equals(otherValue, item.Value)) {
                    return false;
                }
            }
            return true;
        }

        #region 继承IDictionary方法
        /// <summary>
        /// 返回枚举列表 用于迭代的
        /// </summary>
        /// <returns></returns>
        public IEnumerator< KeyValuePair< string, JsonElement>> GetEnumerator() {
            return _propertyMap.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// 使用keyValuePar，增加元素
        /// </summary>
        /// <param name="item"></param>
        public void Add( KeyValuePair< string, JsonElement> item) {
            _propertyMap.Add(item.Key, item.Value);
        }
        /// <summary>
        /// 清空
        /// </summary>
        public void Clear() {
            _propertyMap.Clear();
        }
        /// <summary>
        /// jsonMessage中是否包括 keyValPair
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains( KeyValuePair< string, JsonElement> item) {
            // Matches both the key and the value, and the value is compared through the element's
            // Equals by the default comparer.
            return _propertyMap.Contains(item);
        }

        void ICollection<KeyValuePair<string, JsonElement>>.CopyTo(KeyValuePair<string, JsonElement>[] array, int arrayIndex) {
            throw new Exception();
        }
        public bool Remove(KeyValuePair<string, JsonElement> item) {
            return ((ICollection<KeyValuePair<string, JsonElement>>)_propertyMap).Remove(item);
        }

        public ICollection<string> Keys { get { return _propertyMap.Keys; } }
        public ICollection<JsonElement> Values { get { return _propertyMap.Values; } }
      #endregion
      #endregion
        #region 继承自Object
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
            return Equals(( JsonObject) obj);
        }

        public override int GetHashCode() {
            // XOR of the key and value hashes gives the same result in any enumeration order, so
            // objects that are equal under Equals hash alike.
            return _propertyMap.Aggregate(0, (current, jsonElement) => current ^ jsonElement.Key.GetHashCode() ^ (jsonElement.Value?.GetHashCode() ?? 0));
        }

        /// <summary>
        /// 返回时序列化后的json
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Keys are escaped and wrapped in quotes, and entries appear in dictionary enumeration
            // order. Nested objects serialise through their own ToString.
            return "{" + String.Join(",", _propertyMap.Select(x => "\"" + EscapeJsonStr(x.Key) + "\":" + ConvertJsonStr(x.Value))) + "}";
        }

        private  string ConvertJsonStr(JsonElement element) {
            // Only JsonString needs quotes added, because its ToString returns the bare text;
            // numbers, null and nested objects already print in JSON form.
            if (element is JsonString) {
                return "\"" + EscapeJsonStr(element.ToString()) + "\"";
            } else {
                return element.ToString();
            }
        }

        internal static string EscapeJsonStr(string text) {
            var builder = new System.Text.StringBuilder(text.Length);
            foreach (char c in text) {
                switch (c) {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (c < ' ') {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        } else {
                            builder.Append(c);
                        }
                        break;
                }
            }
            return builder.ToString();
        }

        #endregion
    }
}
