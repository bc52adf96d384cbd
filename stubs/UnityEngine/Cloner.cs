// Instantiate: copies a GameObject with its children and components the way the engine does: the stored (serialized)
// fields are copied, and references to objects inside the copied hierarchy point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.isAsset = true;
            CopyFields(map);

            Transform t = copy.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent != null && worldPositionStays)
            {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            copy.isAsset = false;
            if (copy.activeInHierarchy) Engine.HierarchyActivated(copy);
            return original is Component ? map[original] : copy;
        }

        static Object CloneAsset(Object original)
        {
            // A memberwise copy: arrays, lists and other referenced data stay shared with the
            // original, and no serialization callbacks run. Unity's Instantiate of an asset such
            // as a ScriptableObject copies its serialized fields into a new instance instead.
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true)
            {
                activeSelfFlag = src.activeSelfFlag,
                tag = src.tag,
                layer = src.layer
            };
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (st is RectTransform sr && dt is RectTransform dr)
            {
                dr.anchorMin = sr.anchorMin;
                dr.anchorMax = sr.anchorMax;
                dr.pivot = sr.pivot;
                dr.sizeDelta = sr.sizeDelta;
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.attachedObject = dst;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                dst.components.Add(n);
                Engine.ComponentAdded(n);
                map[c] = n;
            }
            foreach (Transform child in st.children)
            {
                if (child.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = dt;
                dt.children.Add(cc.transform);
                cc.isAsset = false;
            }
            dst.isAsset = true;
            return dst;
        }

        static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                (pair.Key as ISerializationCallbackReceiver)?.OnBeforeSerialize();
                foreach (FieldInfo f in SerializedFields.Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map, 0));
                (pair.Value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            }
        }

        static object Map(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (depth > 10) return null;
            if (t.IsArray)
            {
                var src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(Map(src.GetValue(i), map, depth + 1), i);
                return dst;
            }
            if (SerializedFields.IsList(t))
            {
                var dst = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) dst.Add(Map(e, map, depth + 1));
                return dst;
            }
            if (!SerializedFields.IsSerializable(t)) return t.IsValueType ? value : null;
            (value as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            object copy = SerializedFields.NewPlain(t);
            foreach (FieldInfo f in SerializedFields.Fields(t)) f.SetValue(copy, Map(f.GetValue(value), map, depth + 1));
            (copy as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return copy;
        }
    }
}
