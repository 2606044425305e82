// Prefab loader of the headless engine stand-in (what Resources.Load<GameObject> reads in place of
// Unity's binary prefabs). A prefab is a plain text file, src/Resources/<path>.prefab:
//
//   # comment lines and blank lines are ignored
//   Root Component Component(field=value,field=value) #Tag !
//     Child Component(...)
//       GrandChild
//
// - One object per line, two spaces per level; the first line is the single root.
// - First token: the object's name (no spaces). Then, in any order: component tokens, `#Tag` (sets
//   the tag), `!` (the object is inactive: activeSelf false).
// - Component token: a type's simple name (engine types such as Image, Button, Text, SphereCollider,
//   or game types such as PurchaseItem, by simple name), optionally `(field=value,...)` with no
//   spaces. Fields: [SerializeField] fields or public settable properties.
// - Values: numbers, true/false, plain strings (no spaces, commas or parentheses), vectors as
//   `x;y;z`; a Sprite field takes a Resources path (`sprite=Sprites/Common/Coin`); a component field
//   takes the name of an object in the same prefab (`m_Group=SettingsWindow`).
// - The token `RectTransform` makes the object's transform a RectTransform;
//   `RectTransform(localPosition=0;1;0)` also sets its local position.
// - The loaded prefab is an asset, not live: no Awake/OnEnable until it is instantiated.
// A malformed line or unknown component/field is reported through Debug.LogError and skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Parses a prefab text file line by line, keeping a stack with the latest object at each depth
    /// so that each new object is attached under the one a level up; a line with bad indentation is
    /// logged and skipped. Build creates the object and its components but only queues the field
    /// settings. Assign applies those settings after the whole tree exists, so a component field
    /// may name an object from a later line. ResolveType searches the loaded assemblies by simple
    /// name and caches only names that matched. Convert turns the text into the member's type, and
    /// a failed lookup or conversion is logged and that setting dropped.
    /// </summary>
    internal static class PrefabLoader
    {
        private static Dictionary<string, List<Type>> componentTypes;

        private sealed class Assignment
        {
            public object target;
            public string member;
            public string value;
            public int line;
        }

        internal static GameObject Load(string file)
        {
            string[] lines = File.ReadAllLines(file);
            List<GameObject> stack = new List<GameObject>();
            List<Assignment> assignments = new List<Assignment>();
            GameObject root = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd();
                string body = line.TrimStart(' ');
                if (body.Length == 0 || body.StartsWith("#"))
                {
                    continue;
                }
                int indent = line.Length - body.Length;
                int depth = indent / 2;
                string where = Path.GetFileName(file) + ":" + (i + 1);
                if (indent % 2 != 0 || depth > stack.Count || (depth == 0 && root != null) || (depth > 0 && root == null))
                {
                    Debug.LogError("Prefab " + where + ": bad indentation");
                    continue;
                }
                GameObject go = Build(body.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), assignments, where, i + 1);
                if (depth == 0)
                {
                    root = go;
                }
                else
                {
                    Transform parent = stack[depth - 1].transformField;
                    go.transformField.parentField = parent;
                    parent.children.Add(go.transformField);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
            }
            if (root == null)
            {
                Debug.LogError("Prefab " + Path.GetFileName(file) + " is empty");
                return null;
            }
            foreach (Assignment a in assignments)
            {
                Assign(a, root, Path.GetFileName(file));
            }
            return root;
        }

        private static GameObject Build(string[] tokens, List<Assignment> assignments, string where, int line)
        {
            GameObject go = new GameObject(tokens[0], false);
            foreach (string token in tokens)
            {
                if (token == "RectTransform" || token.StartsWith("RectTransform("))
                {
                    go.UseRectTransform();
                }
            }
            for (int t = 1; t < tokens.Length; t++)
            {
                string token = tokens[t];
                if (token == "!")
                {
                    go.activeSelfField = false;
                    continue;
                }
                if (token.StartsWith("#"))
                {
                    go.tag = token.Substring(1);
                    continue;
                }
                string typeName = token;
                string args = null;
                int open = token.IndexOf('(');
                if (open >= 0)
                {
                    if (!token.EndsWith(")"))
                    {
                        Debug.LogError("Prefab " + where + ": bad component token " + token);
                        continue;
                    }
                    typeName = token.Substring(0, open);
                    args = token.Substring(open + 1, token.Length - open - 2);
                }
                object target;
                if (typeName == "RectTransform")
                {
                    target = go.transformField;
                }
                else
                {
                    Type type = ResolveType(typeName, where);
                    if (type == null)
                    {
                        continue;
                    }
                    target = go.AddComponent(type);
                    if (target == null)
                    {
                        continue;
                    }
                }
                if (string.IsNullOrEmpty(args))
                {
                    continue;
                }
                foreach (string pair in args.Split(','))
                {
                    int eq = pair.IndexOf('=');
                    if (eq <= 0)
                    {
                        Debug.LogError("Prefab " + where + ": bad field " + pair);
                        continue;
                    }
                    assignments.Add(new Assignment { target = target, member = pair.Substring(0, eq), value = pair.Substring(eq + 1), line = line });
                }
            }
            return go;
        }

        private static Type ResolveType(string name, string where)
        {
            if (componentTypes == null)
            {
                componentTypes = new Dictionary<string, List<Type>>();
            }
            if (!componentTypes.TryGetValue(name, out List<Type> found))
            {
                found = new List<Type>();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t != null && t.Name == name && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(Component).IsAssignableFrom(t))
                        {
                            found.Add(t);
                        }
                    }
                }
                if (found.Count > 0)
                {
                    componentTypes[name] = found;
                }
            }
            if (found.Count != 1)
            {
                Debug.LogError("Prefab " + where + ": " + (found.Count == 0 ? "unknown" : "ambiguous") + " component " + name);
                return null;
            }
            return found[0];
        }

        private static void Assign(Assignment a, GameObject root, string file)
        {
            string where = "Prefab " + file + ":" + a.line + ": ";
            Type type = a.target.GetType();
            FieldInfo field = null;
            PropertyInfo property = null;
            for (Type t = type; t != null && field == null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(a.member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null && f.GetCustomAttribute<SerializeField>() != null)
                {
                    field = f;
                }
            }
            if (field == null)
            {
                property = type.GetProperty(a.member, BindingFlags.Instance | BindingFlags.Public);
                if (property == null || property.SetMethod == null || !property.SetMethod.IsPublic)
                {
                    Debug.LogError(where + type.Name + " has no settable field " + a.member);
                    return;
                }
            }
            Type memberType = field != null ? field.FieldType : property.PropertyType;
            object value;
            try
            {
                value = Convert(a.value, memberType, root);
            }
            catch (Exception e)
            {
                Debug.LogError(where + "bad value " + a.value + " for " + a.member + " (" + e.Message + ")");
                return;
            }
            if (field != null)
            {
                field.SetValue(a.target, value);
            }
            else
            {
                property.SetValue(a.target, value);
            }
        }

        private static object Convert(string s, Type type, GameObject root)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            if (type == typeof(string))
            {
                return s;
            }
            if (type == typeof(bool))
            {
                return bool.Parse(s);
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(double.Parse(s, c), type, c);
            }
            if (type == typeof(Vector3))
            {
                string[] parts = s.Split(';');
                return new Vector3(float.Parse(parts[0], c), float.Parse(parts[1], c), float.Parse(parts[2], c));
            }
            if (type == typeof(Sprite))
            {
                return Resources.Load(s, type);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = FindByName(root, s);
                if (go == null)
                {
                    throw new ArgumentException("no object named " + s);
                }
                return go.GetComponent(type);
            }
            throw new ArgumentException("unsupported field type " + type.Name);
        }

        private static GameObject FindByName(GameObject go, string name)
        {
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.transformField.children)
            {
                GameObject found = FindByName(child.gameObjectField, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
