/*
 * Parses JSON text into the element tree by recursive descent: objects become JsonObject, arrays
 * JsonArray, strings JsonString (escapes resolved, \uXXXX included), numbers JsonNumber (read with
 * the invariant culture, exponents allowed), and true/false/null JsonBoolean/JsonNull. Whitespace
 * may surround any value. Malformed text, or anything after the root value, throws a
 * FormatException naming the position. A repeated key keeps its last value.
 */
using System;
using System.Globalization;
using System.Text;

namespace Json.Analysis {
    /// <summary>
    /// Json 解析
    /// </summary>
    public static class JsonConvert {
        #region 方法

        /// <summary>
        /// 把json文本解析成JsonElement
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static JsonElement AnalysisJson(string json) {
            if (json == null) {
                // Only null is rejected here. An empty string reaches ReadValue and throws "value
                // expected at 0 of 0".
                throw new ArgumentNullException("json");
            }
            // The one cursor, passed by reference through every reader. Each reader leaves it just
            // past what it consumed.
            int index = 0;
            JsonElement root = ReadValue(json, ref index);
            // Trailing whitespace is allowed. For "1 2" the root is 1, index stops at 2, and the
            // trailing-text error is thrown.
            SkipWhiteSpace(json, ref index);
            if (index < json.Length) {
                throw Error(json, index, "unexpected text after the value");
            }
            return root;
        }

        #endregion

        #region 解析

        /// <summary>
        /// Callers need not skip whitespace first, since this does it before dispatching on the
        /// first significant character.
        /// </summary>
        private static JsonElement ReadValue(string json, ref int index) {
            SkipWhiteSpace(json, ref index);
            if (index >= json.Length) {
                throw Error(json, index, "value expected");
            }
            char c = json[index];
            switch (c) {
                case '{':
                    return ReadObject(json, ref index);
                case '[':
                    return ReadArray(json, ref index);
                case '"':
                    return new JsonString(ReadString(json, ref index));
                case 't':
                    // Only the literal itself is consumed. In "truex" the x is left for the
                    // caller's next Expect or the trailing-text check, which then throws.
                    ReadWord(json, ref index, "true");
                    return new JsonBoolean(true);
                case 'f':
                    ReadWord(json, ref index, "false");
                    return new JsonBoolean(false);
                case 'n':
                    ReadWord(json, ref index, "null");
                    return new JsonNull();
                default:
                    // A leading '+' or '.' is not a number start and throws here.
                    if (c == '-' || (c >= '0' && c <= '9')) {
                        return ReadNumber(json, ref index);
                    }
                    throw Error(json, index, "value expected");
            }
        }

        private static JsonObject ReadObject(string json, ref int index) {
            JsonObject result = new JsonObject();
            // Entered with index on '{'. This steps past it.
            index++;
            SkipWhiteSpace(json, ref index);
            // This is the only way to get an empty object. After a comma the loop demands a quoted
            // key, so {"a":1,} throws "key expected".
            if (index < json.Length && json[index] == '}') {
                index++;
                return result;
            }
            while (true) {
                SkipWhiteSpace(json, ref index);
                if (index >= json.Length || json[index] != '"') {
                    throw Error(json, index, "key expected");
                }
                string key = ReadString(json, ref index);
                SkipWhiteSpace(json, ref index);
                // ReadValue skips its own leading whitespace, so none has to be skipped after the
                // colon.
                Expect(json, ref index, ':');
                result[key] = ReadValue(json, ref index);
                SkipWhiteSpace(json, ref index);
                if (index < json.Length && json[index] == ',') {
                    index++;
                    continue;
                }
                // Anything but ',' or '}' throws at that position. For {"a":1 "b":2} the error
                // points at the quote before b.
                Expect(json, ref index, '}');
                return result;
            }
        }

        private static JsonArray ReadArray(string json, ref int index) {
            JsonArray result = new JsonArray();
            index++;
            SkipWhiteSpace(json, ref index);
            // After a comma, ReadValue runs again, so [1,] throws "value expected" at the ']'.
            if (index < json.Length && json[index] == ']') {
                index++;
                return result;
            }
            while (true) {
                result.Add(ReadValue(json, ref index));
                SkipWhiteSpace(json, ref index);
                if (index < json.Length && json[index] == ',') {
                    index++;
                    continue;
                }
                Expect(json, ref index, ']');
                return result;
            }
        }

        /// <summary>
        /// index 指向开头的引号，返回去掉转义后的内容
        /// </summary>
        private static string ReadString(string json, ref int index) {
            // Entered with index on the opening quote. It returns with index just past the closing
            // quote.
            StringBuilder sb = new StringBuilder();
            index++;
            while (true) {
                if (index >= json.Length) {
                    throw Error(json, index, "unterminated string");
                }
                char c = json[index++];
                if (c == '"') {
                    return sb.ToString();
                }
                // Raw characters below space, such as a literal tab or newline, must be escaped.
                // index - 1 reports the character itself, since index has already moved past it.
                if (c < ' ') {
                    throw Error(json, index - 1, "control character in string");
                }
                if (c != '\\') {
                    sb.Append(c);
                    continue;
                }
                if (index >= json.Length) {
                    throw Error(json, index, "unterminated string");
                }
                char e = json[index++];
                switch (e) {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        // Each \uXXXX is one UTF-16 unit, so a surrogate pair arrives as two escapes.
                        if (index + 4 > json.Length || !int.TryParse(json.Substring(index, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out int code)) {
                            throw Error(json, index, "four hex digits expected");
                        }
                        // The value is stored as one UTF-16 unit as it is, so a lone surrogate is
                        // kept unchanged.
                        sb.Append((char)code);
                        index += 4;
                        break;
                    default:
                        // index - 1 points at the unrecognised letter after the backslash.
                        throw Error(json, index - 1, "unknown escape");
                }
            }
        }

        /// <summary>
        /// -?(0|[1-9][0-9]*)(.[0-9]+)?([eE][+-]?[0-9]+)?
        /// </summary>
        private static JsonNumber ReadNumber(string json, ref int index) {
            // The start is kept so the whole token, sign included, is handed to double.Parse.
            int start = index;
            if (json[index] == '-') {
                index++;
            }
            // A leading zero is taken alone. "01" reads 0 and leaves the 1, which then fails as
            // trailing text at index 1.
            if (index < json.Length && json[index] == '0') {
                index++;
            } else if (SkipDigits(json, ref index) == 0) {
                // No digit at all, as in "-" or "-x", throws here.
                throw Error(json, index, "digit expected");
            }
            if (index < json.Length && json[index] == '.') {
                index++;
                // A point needs at least one digit after it, so "1." and "1.e5" throw.
                if (SkipDigits(json, ref index) == 0) {
                    throw Error(json, index, "digit expected");
                }
            }
            if (index < json.Length && (json[index] == 'e' || json[index] == 'E')) {
                index++;
                if (index < json.Length && (json[index] == '+' || json[index] == '-')) {
                    index++;
                }
                if (SkipDigits(json, ref index) == 0) {
                    throw Error(json, index, "digit expected");
                }
            }
            // The invariant culture keeps '.' as the decimal point whatever the thread's locale
            // is.
            return new JsonNumber(double.Parse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns how many digits were consumed. Callers use zero to mean a required digit is
        /// missing.
        /// </summary>
        private static int SkipDigits(string json, ref int index) {
            int start = index;
            while (index < json.Length && json[index] >= '0' && json[index] <= '9') {
                index++;
            }
            return index - start;
        }

        private static void ReadWord(string json, ref int index, string word) {
            // At most word.Length characters are compared, so text cut short like "tr" at the end
            // compares unequal and throws instead of reading past the end.
            if (string.CompareOrdinal(json, index, word, 0, word.Length) != 0) {
                throw Error(json, index, word + " expected");
            }
            index += word.Length;
        }

        private static void Expect(string json, ref int index, char c) {
            // The bounds test comes first, so running out of text reports "'}' expected" rather
            // than an index exception.
            if (index >= json.Length || json[index] != c) {
                throw Error(json, index, "'" + c + "' expected");
            }
            index++;
        }

        private static void SkipWhiteSpace(string json, ref int index) {
            while (index < json.Length) {
                char c = json[index];
                // Only these four characters count as whitespace. A form feed or non-breaking
                // space stops the skip and then fails as an unexpected character.
                if (c != ' ' && c != '\t' && c != '\n' && c != '\r') {
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// The exception is returned rather than thrown, so callers write "throw Error(...)" and
        /// the compiler sees that branch end. The message reads like "Json: key expected at 1 of
        /// 5".
        /// </summary>
        private static FormatException Error(string json, int index, string message) {
            return new FormatException(string.Format("Json: {0} at {1} of {2}", message, index, json.Length));
        }

        #endregion
    }
}
