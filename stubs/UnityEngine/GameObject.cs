// Stand-in for UnityEngine.GameObject, part of the headless engine stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformField;
        internal bool activeSelfField = true;
        // Prefab assets and clones under construction are not live: no lifecycle, not listed.
        internal bool live;
        // Set on roots kept by DontDestroyOnLoad (the root's flag decides for the hierarchy).
        internal bool keptOnLoad;
        private string tagField = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool makeLive)
        {
            this.name = name;
            transformField = new Transform();
            transformField.gameObjectField = this;
            components.Add(transformField);
            if (makeLive)
            {
                live = true;
                Engine.RegisterObject(this);
            }
        }

        public Transform transform { get { return transformField; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return tagField; }
            // Any non-empty string becomes the tag here, while Unity refuses a tag that is missing
            // from the project's tag list.
            set { tagField = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = transformField;
                while (t != null)
                {
                    if (!t.gameObjectField.activeSelfField)
                    {
                        return false;
                    }
                    t = t.parentField;
                }
                return true;
            }
        }

        public bool CompareTag(string tag)
        {
            // This is a plain string comparison, while Unity also reports an error when the tag is
            // not defined in the project.
            return tagField == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (!live || destroyed)
            {
                return;
            }
            bool now = activeInHierarchy;
            if (!was && now)
            {
                Engine.Activate(this);
            }
            else if (was && !now)
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    return UseRectTransform();
                }
                Debug.LogError("Can't add component 'Transform' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.Name);
                return null;
            }
            // Only these two base types get a RectTransform here, while Unity reads the
            // RequireComponent attributes on any added type and also adds the components they
            // name.
            if (typeof(UI.Graphic).IsAssignableFrom(componentType) || typeof(UI.Selectable).IsAssignableFrom(componentType))
            {
                UseRectTransform();
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (live && c is MonoBehaviour mb && activeInHierarchy)
            {
                Engine.AwakeAndEnable(mb);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
            if (live)
            {
                Engine.RegisterComponent(c);
            }
        }

        // Swaps the plain Transform for a RectTransform, keeping parent, children and local values.
        internal RectTransform UseRectTransform()
        {
            if (transformField is RectTransform existing)
            {
                return existing;
            }
            Transform old = transformField;
            RectTransform rt = new RectTransform();
            rt.gameObjectField = this;
            rt.localPositionField = old.localPositionField;
            rt.localRotationField = old.localRotationField;
            rt.localScaleField = old.localScaleField;
            rt.parentField = old.parentField;
            if (old.parentField != null)
            {
                int index = Engine.IndexOfRef(old.parentField.children, old);
                old.parentField.children[index] = rt;
            }
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children)
            {
                child.parentField = rt;
            }
            old.children.Clear();
            old.parentField = null;
            old.destroyed = true;
            components[Engine.IndexOfRef(components, (Component)old)] = rt;
            transformField = rt;
            return rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        // Depth first, this object first; inactive objects only with includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            return FindInChildren<T>(this, includeInactive);
        }

        private static T FindInChildren<T>(GameObject go, bool includeInactive)
        {
            T found = go.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in go.transformField.children)
            {
                GameObject c = child.gameObjectField;
                if (!includeInactive && !c.activeSelfField)
                {
                    continue;
                }
                found = FindInChildren<T>(c, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                CollectInChildren(this, includeInactive, list);
            }
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in go.transformField.children)
            {
                if (includeInactive || child.gameObjectField.activeSelfField)
                {
                    CollectInChildren(child.gameObjectField, includeInactive, list);
                }
            }
        }

        // Active objects only; null when none.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag just finds nothing here, while Unity throws for a tag missing from
            // the project's tag list.
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.tagField == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // An undefined tag gives an empty array here, while Unity throws for it.
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.tagField == tag && go.activeInHierarchy)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
