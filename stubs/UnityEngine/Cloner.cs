// Instantiate for the headless engine stand-in (UnityEngine.Object.Instantiate): deep-copies a
// GameObject hierarchy with its components. Copied like Unity's serializer: public and
// [SerializeField] fields (engine components keep their state in such fields); references into the
// copied hierarchy are remapped; arrays, List<T> and [Serializable] plain classes are copied;
// UnityEvents start empty (runtime listeners are not serialized). Everything else keeps the value
// the new component's constructor gave it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component comp)
            {
                source = comp.gameObject;
            }
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (parent != null && parent.destroyed)
            {
                parent = null;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyObject(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, typeof(Component), map, 0);
                }
            }
            clone.name = source.name + "(Clone)";
            Transform ct = clone.transformField;
            Transform st = source.transformField;
            if (parent != null)
            {
                ct.parentField = parent;
                parent.children.Add(ct);
                if (placed)
                {
                    ct.position = position;
                    ct.rotation = rotation;
                }
                else if (worldStays)
                {
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                }
            }
            else if (placed)
            {
                ct.localPositionField = position;
                ct.localRotationField = rotation;
            }
            else
            {
                ct.localPositionField = st.position;
                ct.localRotationField = st.rotation;
            }
            Engine.MakeLive(clone);
            return original is Component ? (Object)map[original] : clone;
        }

        // Builds the copy (not yet live) and records original → copy for every object and component.
        private static GameObject CopyObject(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfField = source.activeSelfField;
            if (source.transformField is RectTransform)
            {
                go.UseRectTransform();
            }
            map[source] = go;
            map[source.transformField] = go.transformField;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transformField.children)
            {
                GameObject childCopy = CopyObject(child.gameObjectField, map);
                childCopy.transformField.parentField = go.transformField;
                go.transformField.children.Add(childCopy.transformField);
            }
            return go;
        }

        private static List<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != stopAt && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (Serializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            fieldCache[type] = list;
            return list;
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(e);
            }
            if (t.IsValueType)
            {
                return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            }
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        private static void CopyFields(object from, object to, Type stopAt, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType(), stopAt))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
            }
        }

        private static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth)
        {
            // A null field of a [Serializable] plain class stays null in the copy. Unity's
            // serializer does not keep null for such classes and gives the cloned field a new
            // default instance.
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (value is Events.UnityEventBase)
            {
                // The copy always starts with no listeners at all. Unity's Instantiate does copy
                // an event's persistent listeners, the ones set in the inspector, and drops only
                // those added at runtime.
                return Activator.CreateInstance(value.GetType(), true);
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string)
            {
                return value;
            }
            if (value is Array array)
            {
                Type e = vt.GetElementType();
                Array copy = Array.CreateInstance(e, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), e, map, depth), i);
                }
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = vt.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, e, map, depth));
                }
                return copy;
            }
            if (vt.IsValueType)
            {
                return value;
            }
            // A [Serializable] plain class: a new instance with its fields copied (Unity stops at depth 10).
            if (depth >= 10)
            {
                return null;
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(type.IsAbstract ? vt : type, true);
            }
            catch (MissingMethodException)
            {
                instance = RuntimeHelpers.GetUninitializedObject(type.IsAbstract ? vt : type);
            }
            CopyFields(value, instance, typeof(object), map, depth + 1);
            return instance;
        }
    }
}
