// Stand-in for UnityEngine.Resources: text under the build's Resources folder (the GameSetting tables ...), prefabs
// built from the layout file, and blank placeholders for art. Path case is ignored, as on the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache()
        {
            foreach (Object o in cache.Values)
                if (o is GameObject go) Engine.DestroyNow(go);
            cache.Clear();
        }

        static string Key(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

        static string TextFile(string key)
        {
            if (files == null)
            {
                files = new Dictionary<string, string>();
                if (Directory.Exists(Root))
                    foreach (string f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
                    {
                        string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                        string k = Key(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
                        if (!files.ContainsKey(k)) files[k] = f;
                    }
            }
            return files.TryGetValue(key, out string file) ? file : null;
        }

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = Key(path);
            bool any = type == null || type == typeof(Object);
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Cached(key, () => Layout.BuildPrefab(path)) as GameObject;
                if (prefab != null) return any || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            if (any || type == typeof(TextAsset))
            {
                string file = TextFile(key);
                if (file != null) return Cached(key + "#text", () => new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) });
            }
            string name = key.Split('/').Last();
            if (type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return ((GameObject)Cached(key + "#" + type.FullName, () => Layout.BuildDefault(name, type))).GetComponent(type);
            if (type != null && SerializedFields.IsAsset(type) && type != typeof(TextAsset))
                return Cached(key + "#" + type.FullName, () => SerializedFields.NewAsset(type, path.Replace('\\', '/').TrimEnd('/').Split('/').Last()));
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (cache.TryGetValue(key, out Object o)) return o;
            o = make();
            cache[key] = o;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            T one = Load<T>(path);
            return one == null ? new T[0] : new[] { one };
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, null); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { loaded = Load(path, type) };
            request.Complete();
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static void UnloadAsset(Object asset) { }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }

        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text ?? "")) { }

        internal TextAsset(byte[] data) { this.data = data; }

        public string text
        {
            get
            {
                string s = System.Text.Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public byte[] bytes => data;

        public override string ToString() { return text; }
    }
}
