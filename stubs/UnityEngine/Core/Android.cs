// Stand-in for Unity's Android Java bridge: only the members this project calls. No JVM runs here, so
// calls reach nothing and give default; an object keeps the fields set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public partial class AndroidJavaObject
    {
        readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public T Get<T>(string fieldName) => m_fields.TryGetValue(fieldName, out var v) ? (T)v : default;
        public void Set<T>(string fieldName, T val) => m_fields[fieldName] = val;
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
