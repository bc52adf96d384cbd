// The plainest form of the missing scenes and prefabs: one JSON file, Resources/Layout.json, lists for each scene
// and each prefab path its objects, their components, children, and any field value, array length or link that the
// wiring cannot infer. Building a scene or prefab then wires each stored field that is still empty, as the scene
// file would have: a component gets the one of that type that the layout placed on the same object, else (for the
// game's own types) anywhere in the scene or prefab, else a new child named after the field carrying one; a
// GameObject or Transform gets a new child; art gets a blank placeholder named after the field; an array gets the
// length the layout gives, else stays empty.
//
// Object:    { "name": "X", "active": false, "prefab": "Prefab/Path", "transform": {...}, "components": [...], "children": [...] }
// Component: "TypeName" or { "type": "TypeName", "enabled": false, "fields": { "field": value } }
// Values:    numbers, strings, booleans, enum names; [x, y(, z(, w))] for vectors and colours; a number for an array's
//            length; a JSON array for the elements; "@a/b" links the object at that path in the scene or prefab (a
//            component of the field's type on it); "res:Path" is Resources.Load(Path); null keeps the field empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Layout
    {
        const int MaxAutoDepth = 3;
        static JObject data;
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        public static string FilePath => Path.Combine(Resources.Root, "Layout.json");

        static JObject Data
        {
            get
            {
                if (data == null) data = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
                return data;
            }
        }

        public static string FirstScene => (string)Data["firstScene"] ?? ((JObject)Data["scenes"])?.Properties().First().Name;

        internal static int SceneIndex(string name)
        {
            var scenes = ((JObject)Data["scenes"])?.Properties().Select(p => p.Name).ToList();
            return scenes == null ? -1 : scenes.IndexOf(name);
        }

        internal static string SceneName(int index) { return ((JObject)Data["scenes"]).Properties().ElementAt(index).Name; }

        internal static bool HasPrefab(string path) { return FindPrefab(path) != null; }

        static JToken FindPrefab(string path)
        {
            var prefabs = (JObject)Data["prefabs"];
            if (prefabs == null) return null;
            return prefabs.Properties().FirstOrDefault(p => string.Equals(p.Name.Trim('/'), path.Trim('/'), StringComparison.OrdinalIgnoreCase))?.Value;
        }

        sealed class Build
        {
            public readonly List<GameObject> roots = new List<GameObject>();
            public readonly List<Component> placed = new List<Component>();
            public readonly List<KeyValuePair<Component, JObject>> fieldSpecs = new List<KeyValuePair<Component, JObject>>();
            public readonly HashSet<string> keptEmpty = new HashSet<string>(); // fields the layout set to null
            public readonly Dictionary<GameObject, int> autoDepth = new Dictionary<GameObject, int>();
        }

        /// <summary>Builds a scene's roots, inactive until the engine activates them.</summary>
        internal static List<GameObject> BuildScene(string name)
        {
            var scene = Data["scenes"]?[name] as JArray;
            // An unknown scene name throws here, where Unity's scene loading logs an error
            // instead.
            if (scene == null) throw new InvalidOperationException("The layout has no scene '" + name + "'.");
            var b = new Build();
            foreach (JToken spec in scene) b.roots.Add(Create((JObject)spec, null, b));
            Finish(b);
            return b.roots;
        }

        /// <summary>Builds a prefab template (never active), or null when the layout has no such path.</summary>
        internal static GameObject BuildPrefab(string path)
        {
            JToken spec = FindPrefab(path);
            if (spec == null) return null;
            var b = new Build();
            GameObject root = Create((JObject)spec, null, b);
            root.name = path.TrimEnd('/').Split('/').Last();
            b.roots.Add(root);
            Finish(b);
            return root;
        }

        /// <summary>A template for a component type that no prefab lists: an object carrying it, wired.</summary>
        internal static GameObject BuildDefault(string name, Type component)
        {
            var b = new Build();
            var root = new GameObject(name, true);
            b.placed.Add(root.AddComponent(component));
            b.roots.Add(root);
            Finish(b);
            return root;
        }

        static GameObject Create(JObject spec, Transform parent, Build b)
        {
            GameObject go;
            string prefab = (string)spec["prefab"];
            if (prefab != null)
            {
                GameObject template = Resources.Load(prefab) as GameObject;
                if (template == null) throw new InvalidOperationException("The layout has no prefab '" + prefab + "'.");
                go = (GameObject)Cloner.Clone(template, null, null, null, false);
                go.isAsset = true;
                go.name = (string)spec["name"] ?? template.name;
                b.placed.AddRange(Subtree(go).SelectMany(g => g.components).Where(c => !(c is Transform)));
            }
            else go = new GameObject((string)spec["name"] ?? "GameObject", true);
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
                go.isAsset = false;
            }
            if (spec["active"] != null) go.activeSelfFlag = (bool)spec["active"];
            if (spec["tag"] != null) go.tag = (string)spec["tag"];
            if (spec["transform"] is JObject tr) b.fieldSpecs.Add(new KeyValuePair<Component, JObject>(go.transform, tr));
            if (spec["components"] is JArray comps)
            {
                foreach (JToken c in comps)
                {
                    string typeName = c.Type == JTokenType.String ? (string)c : (string)c["type"];
                    Type type = ResolveType(typeName);
                    Component component = go.GetComponent(type);
                    if (component == null || !(c is JObject)) component = go.GetComponent(type) ?? go.AddComponent(type);
                    if (!b.placed.Contains(component)) b.placed.Add(component);
                    foreach (Component req in go.components) if (!(req is Transform) && !b.placed.Contains(req)) b.placed.Add(req);
                    if (c is JObject co)
                    {
                        if (co["enabled"] != null && component is Behaviour be) be.enabledFlag = (bool)co["enabled"];
                        if (co["fields"] is JObject fields) b.fieldSpecs.Add(new KeyValuePair<Component, JObject>(component, fields));
                    }
                }
            }
            if (spec["children"] is JArray children)
                foreach (JToken child in children) Create((JObject)child, go.transform, b);
            return go;
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children)
                foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        public static Type ResolveType(string name)
        {
            if (typeCache.TryGetValue(name, out Type t)) return t;
            LoadScripts();
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract).ToList();
            // Types are matched by full name, then by short name with the global namespace first;
            // Unity links a scene's scripts by their asset identity instead, so two classes
            // sharing a short name can resolve differently here.
            t = all.FirstOrDefault(x => x.FullName == name)
                ?? all.Where(x => x.Name == name).OrderBy(x => x.Namespace == null ? 0 : 1).FirstOrDefault();
            if (t == null) throw new InvalidOperationException("The layout names an unknown component type '" + name + "'.");
            typeCache[name] = t;
            return t;
        }

        /// <summary>Loads the script assemblies beside this one (those that reference it), as the engine loads the
        /// game's scripts before a scene names them.</summary>
        static void LoadScripts()
        {
            string self = typeof(Layout).Assembly.GetName().Name;
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    AssemblyName an = AssemblyName.GetAssemblyName(dll);
                    if (AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == an.Name)) continue;
                    if (an.Name.StartsWith("System") || an.Name.StartsWith("Microsoft") || an.Name.StartsWith("xunit")) continue;
                    Assembly asm = Assembly.Load(an);
                    if (!asm.GetReferencedAssemblies().Any(r => r.Name == self)) continue;
                }
                catch (BadImageFormatException) { }
            }
        }

        // ---------------------------------------------------------------- wiring

        static void Finish(Build b)
        {
            foreach (KeyValuePair<Component, JObject> spec in b.fieldSpecs)
                foreach (JProperty p in spec.Value.Properties())
                {
                    SetMember(spec.Key, p.Name, p.Value, spec.Key, b);
                    if (p.Value.Type == JTokenType.Null) b.keptEmpty.Add(spec.Key.GetInstanceID() + "." + p.Name);
                }
            var queue = new Queue<Component>(b.roots.SelectMany(Subtree).SelectMany(g => g.components).Where(c => !(c is Transform)));
            while (queue.Count > 0)
            {
                Component c = queue.Dequeue();
                foreach (FieldInfo f in SerializedFields.Fields(c.GetType()))
                {
                    if (b.keptEmpty.Contains(c.GetInstanceID() + "." + f.Name)) continue;
                    object value = f.GetValue(c);
                    object wired = Wire(value, f.FieldType, f.Name, c.gameObject, b, queue, 0);
                    if (!ReferenceEquals(wired, value)) f.SetValue(c, wired);
                }
            }
        }

        static object Wire(object value, Type type, string name, GameObject owner, Build b, Queue<Component> queue, int depth)
        {
            if (value is Object o)
                return Object.Alive(o) ? value : Wire(null, type, name, owner, b, queue, depth);
            if (type == typeof(string)) return value ?? "";
            if (type.IsPrimitive || type.IsEnum) return value;
            if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
            {
                if (value != null) return value;
                GameObject child = NewChild(owner, name, b);
                if (child == null) return null;
                return type == typeof(GameObject) ? (object)child : child.transform;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (value != null) return value;
                // The one the layout placed on the same object, else, for the game's own types, the one placed anywhere;
                // the engine's parts (Text, Image ...) otherwise get their own.
                Component placed = b.placed.FirstOrDefault(p => type.IsInstanceOfType(p) && !p.destroyed && p.gameObject == owner)
                    ?? (type.Assembly == typeof(Layout).Assembly ? null : b.placed.FirstOrDefault(p => type.IsInstanceOfType(p) && !p.destroyed));
                if (placed != null) return placed;
                if (type.IsAbstract) return null;
                GameObject child = NewChild(owner, name, b);
                if (child == null) return null;
                Component added = child.AddComponent(type);
                foreach (Component c in child.components) if (!(c is Transform)) queue.Enqueue(c);
                return added;
            }
            if (SerializedFields.IsAsset(type)) return value ?? SerializedFields.NewAsset(type, name);
            if (type.IsArray || SerializedFields.IsList(type))
            {
                if (value == null) value = SerializedFields.NewCollection(type, 0);
                Type e = SerializedFields.ElementType(type);
                var list = (IList)value;
                for (int i = 0; i < list.Count; i++)
                {
                    object item = list[i];
                    object w = Wire(item, e, name + i, owner, b, queue, depth + 1);
                    if (!ReferenceEquals(w, item)) list[i] = w;
                }
                return value;
            }
            // Nested plain classes are created and wired only down to depth 4 here, whereas
            // Unity's serializer goes down to a depth of 10.
            if (type.IsValueType || depth > 4) return value;
            if (!SerializedFields.IsSerializable(type)) return value;
            if (value == null) value = SerializedFields.NewPlain(type);
            if (value == null) return null;
            foreach (FieldInfo f in SerializedFields.Fields(type))
            {
                object v = f.GetValue(value);
                object w = Wire(v, f.FieldType, f.Name, owner, b, queue, depth + 1);
                if (!ReferenceEquals(w, v)) f.SetValue(value, w);
            }
            return value;
        }

        static GameObject NewChild(GameObject owner, string name, Build b)
        {
            b.autoDepth.TryGetValue(owner, out int depth);
            if (depth >= MaxAutoDepth) return null;
            var child = new GameObject(name, true);
            child.transform.parentTransform = owner.transform;
            owner.transform.children.Add(child.transform);
            child.isAsset = false;
            b.autoDepth[child] = depth + 1;
            return child;
        }

        // ---------------------------------------------------------------- explicit values

        static void SetMember(object target, string name, JToken value, Component owner, Build b)
        {
            Type type = target.GetType();
            FieldInfo f = SerializedFields.FindAnyField(type, name);
            if (f != null)
            {
                f.SetValue(target, Convert(value, f.FieldType, f.GetValue(target), owner, b));
                return;
            }
            PropertyInfo p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (p == null || !p.CanWrite) throw new InvalidOperationException("The layout sets an unknown member " + type.Name + "." + name + ".");
            p.SetValue(target, Convert(value, p.PropertyType, p.CanRead ? p.GetValue(target) : null, owner, b));
        }

        static object Convert(JToken value, Type type, object current, Component owner, Build b)
        {
            if (value == null || value.Type == JTokenType.Null) return null;
            if (type.IsArray || SerializedFields.IsList(type))
            {
                if (value.Type == JTokenType.Integer) return SerializedFields.NewCollection(type, (int)value);
                var items = (JArray)value;
                var coll = (IList)SerializedFields.NewCollection(type, items.Count);
                Type e = SerializedFields.ElementType(type);
                for (int i = 0; i < items.Count; i++) coll[i] = Convert(items[i], e, null, owner, b);
                return coll;
            }
            if (typeof(Object).IsAssignableFrom(type) && value.Type == JTokenType.String)
            {
                string s = (string)value;
                if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
                if (s.StartsWith("@")) return Link(s.Substring(1), type, owner, b);
                if (SerializedFields.IsAsset(type)) return SerializedFields.NewAsset(type, s);
            }
            if (value is JArray arr && type.IsValueType && !type.IsPrimitive)
            {
                object v = Activator.CreateInstance(type);
                FieldInfo[] fs = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < arr.Count && i < fs.Length; i++) fs[i].SetValue(v, arr[i].ToObject(fs[i].FieldType));
                return v;
            }
            if (value is JObject obj && !typeof(Object).IsAssignableFrom(type))
            {
                object target = current ?? SerializedFields.NewPlain(type);
                foreach (JProperty p in obj.Properties()) SetMember(target, p.Name, p.Value, owner, b);
                return target;
            }
            return value.ToObject(type);
        }

        static object Link(string path, Type type, Component owner, Build b)
        {
            GameObject go = null;
            if (path == "" || path == ".") go = owner.transform.root.gameObject;
            else
            {
                string[] parts = path.Split('/');
                foreach (GameObject root in b.roots.Concat(new[] { owner.transform.root.gameObject }))
                {
                    if (root.name != parts[0]) { Transform t0 = root.transform.Find(path); if (t0 != null) { go = t0.gameObject; break; } continue; }
                    Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null) { go = t.gameObject; break; }
                }
            }
            if (go == null) throw new InvalidOperationException("The layout links a missing object '" + path + "'.");
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            return go.GetComponent(type);
        }
    }
}
