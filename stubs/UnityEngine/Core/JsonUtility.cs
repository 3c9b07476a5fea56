// Stand-in for Unity's JsonUtility: only the members this project calls. Public fields go to and from
// JSON (System.Text.Json); unknown names are skipped.
using System.Text.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
    }
}
