// Stand-in for Unity's AssetBundle, Resources and their requests: only the members this project calls.
// A bundle's bytes are plain text, one `assetName:TypeName` line per asset (text ends at the first NUL byte);
// LoadAsset returns one object of that type named after the asset, the same one while the bundle is loaded.
// Resources serves what the host or a test put in with Resources.Register(path, obj).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        /// <summary>
        /// Loading the same bytes twice adds a second bundle to this list with no error, whereas
        /// Unity refuses to load a bundle whose content is already loaded, logs an error and
        /// returns null.
        /// </summary>
        internal static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        internal readonly List<(string name, string type)> m_entries = new List<(string, string)>();
        readonly Dictionary<string, Object> m_objects = new Dictionary<string, Object>();

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null) return null;
            int n = Array.IndexOf(binary, (byte)0);
            var text = Encoding.UTF8.GetString(binary, 0, n < 0 ? binary.Length : n);
            var ab = new AssetBundle { name = "Memory" };
            foreach (var raw in text.Split('\n'))
            {
                var line = raw.Trim();
                if (line.Length == 0) continue;
                int c = line.LastIndexOf(':');
                if (c <= 0) { Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'."); return null; }
                ab.m_entries.Add((line.Substring(0, c).Trim(), line.Substring(c + 1).Trim()));
            }
            if (ab.m_entries.Count == 0) { Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'."); return null; }
            s_loaded.Add(ab);
            return ab;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError($"Unable to open archive file: {path}"); return null; }
            var ab = LoadFromMemory(File.ReadAllBytes(path));
            if (ab != null) ab.name = Path.GetFileName(path);
            return ab;
        }

        static bool NameMatches(string entry, string name) =>
            string.Equals(entry, name, StringComparison.OrdinalIgnoreCase)
            || string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase)
            || string.Equals(Path.GetFileNameWithoutExtension(entry), name, StringComparison.OrdinalIgnoreCase);

        internal bool Lists(string name, string type) => m_entries.Any(e => e.type == type && NameMatches(e.name, name));

        static Type ResolveType(string typeName)
        {
            lock (s_types)
            {
                if (s_types.TryGetValue(typeName, out var t)) return t;
                var asms = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var full in new[] { typeName, "UnityEngine." + typeName })
                    foreach (var a in asms) if (t == null) t = a.GetType(full);
                if (t == null)
                    foreach (var a in asms)
                    {
                        if (t != null) break;
                        if (a.IsDynamic) continue;
                        try { t = a.GetTypes().FirstOrDefault(x => x.Name == typeName && typeof(Object).IsAssignableFrom(x)); } catch (ReflectionTypeLoadException) { }
                    }
                return s_types[typeName] = t;
            }
        }

        static Object Create(Type type, string name)
        {
            Object o;
            if (type == typeof(GameObject)) { var go = new GameObject(name); GameObject.s_all.Remove(go); return go; }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
            else
            {
                o = null;
                foreach (var ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length))
                {
                    try { o = (Object)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray()); break; }
                    catch (TargetInvocationException) { }
                }
                if (o == null) return null;
            }
            o.name = name;
            return o;
        }

        // A loaded SpriteAtlas keeps serving its sprites after Unload(false) (keptAfterUnload).
        internal Object Load(string name, Type type, bool keptAfterUnload = false)
        {
            if (!keptAfterUnload && !s_loaded.Contains(this)) { Debug.LogError("AssetBundle has been unloaded."); return null; }
            foreach (var (entry, typeName) in m_entries)
            {
                if (!NameMatches(entry, name)) continue;
                var t = ResolveType(typeName);
                if (t == null || !type.IsAssignableFrom(t)) continue;
                if (!m_objects.TryGetValue(entry, out var o) || !o)
                { m_objects[entry] = o = Create(t, Path.GetFileNameWithoutExtension(entry)); if (o is U2D.SpriteAtlas sa) sa.m_Bundle = this; }
                return o;
            }
            return null;
        }

        public Object LoadAsset(string name, Type type) => Load(name, type);
        public T LoadAsset<T>(string name) where T : Object => Load(name, typeof(T)) as T;
        public T[] LoadAllAssets<T>() where T : Object =>
            m_entries.Select(e => Load(e.name, typeof(T)) as T).Where(o => o != null).Distinct().ToArray();
        /// <summary>
        /// The returned request is already done, whereas a Unity AssetBundleRequest finishes on a
        /// later frame.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var r = new AssetBundleRequest { asset = Load(name, type) };
            r.Complete();
            return r;
        }
        public string[] GetAllAssetNames() => m_entries.Select(e => e.name).ToArray();

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in m_objects.Values) DestroyImmediate(o);
            m_objects.Clear();
            s_loaded.Remove(this);
        }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static partial class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // The host or a test puts an asset at a Resources path (no extension, e.g. "prefabs/x").
        public static void Register(string path, Object asset) => s_assets[path] = asset;

        public static Object Load(string path, Type systemTypeInstance) =>
            s_assets.TryGetValue(path, out var o) && o && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// Individual assets are not released from memory here: apart from logging an error for
        /// GameObjects, Components and AssetBundles, this does nothing, whereas Unity unloads the
        /// asset.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component || assetToUnload is AssetBundle)
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components / AssetBundles or GameManagers");
        }
    }

    public partial class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; }
    }
}
