// Host API of the headless engine stand-in (not Unity API): the registry of live objects, the frame
// loop on a simulated clock, lifecycle dispatch, Invoke timers, deferred Destroy, trigger checks and
// scene loading. Frame order (Step): Start for behaviours new since the last frame → Update →
// coroutines → Invoke timers → OnTweenStep → trigger checks → LateUpdate → deferred Destroy →
// pending SceneManager.LoadScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal enum Messages
    {
        Awake,
        OnEnable,
        Start,
        Update,
        LateUpdate,
        OnDisable,
        OnDestroy
    }

    public static class Engine
    {
        internal const double TimeEpsilon = 1e-6;
        internal static double now;
        internal static int frameCount;

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        private static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        private static HashSet<long> overlaps = new HashSet<long>();
        private static HashSet<long> nextOverlaps = new HashSet<long>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<Type, MethodInfo[]> messageTables = new Dictionary<Type, MethodInfo[]>();
        private static readonly Dictionary<Type, MethodInfo> triggerMethods = new Dictionary<Type, MethodInfo>();
        private static readonly Dictionary<(Type, string), MethodInfo> invokeMethods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        internal static string activeScene = "";
        private static bool stepping;

        // Raised once per frame at the tween step (DOTween stand-in).
        public static event Action OnTweenStep;

        // Raised by Reset.
        public static event Action OnReset;

        // Live objects in creation order; prefab assets are not listed.
        public static IEnumerable<GameObject> AllGameObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject go in LiveObjects())
                {
                    list.Add(go);
                }
                return list;
            }
        }

        // Destroys every live object (OnDisable/OnDestroy run), forgets DontDestroyOnLoad, sets the
        // clock and frame count to 0, clears input, drops a pending scene load, reloads PlayerPrefs
        // from Application.persistentDataPath and raises OnReset. Registered scenes are kept.
        public static void Reset()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in LiveObjects())
                {
                    if (go.transformField.parentField == null)
                    {
                        roots.Add(go);
                    }
                }
                if (roots.Count == 0)
                {
                    break;
                }
                foreach (GameObject root in roots)
                {
                    DestroyNow(root);
                }
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            colliders.Clear();
            cameras.Clear();
            pendingDestroy.Clear();
            overlaps.Clear();
            pendingScene = null;
            activeScene = "";
            now = 0;
            frameCount = 0;
            Input.Clear();
            Application.isQuitRequested = false;
            Resources.ClearCache();
            PlayerPrefs.Reload();
            OnReset?.Invoke();
        }

        // build creates the scene's objects; SceneManager.LoadScene(name) calls it.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // One frame: Time.time += Time.deltaTime (1/60).
        public static void Step()
        {
            if (stepping)
            {
                throw new InvalidOperationException("Engine.Step called from inside a frame.");
            }
            stepping = true;
            try
            {
                frameCount++;
                now += Time.deltaTime;
                Input.BeginFrame();
                StartPhase();
                // No FixedUpdate is ever sent here, because Messages has no such entry, whereas
                // Unity calls it from a fixed-rate physics loop ahead of Update.
                MessagePhase(Messages.Update);
                CoroutinePhase();
                InvokePhase();
                TweenPhase();
                // Trigger contacts are found here, after Update, coroutines, Invoke timers and
                // tweens, whereas Unity sends trigger messages during its physics step, before
                // Update.
                TriggerPhase();
                MessagePhase(Messages.LateUpdate);
                DestroyPhase();
                ScenePhase();
                Compact();
            }
            finally
            {
                stepping = false;
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static bool HasScene(string name)
        {
            return scenes.ContainsKey(name);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        // ---- registration and lifecycle ----

        internal static void RegisterObject(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
            else if (c is Collider col)
            {
                colliders.Add(col);
            }
            else if (c is Camera cam)
            {
                cameras.Add(cam);
            }
        }

        // Registers a finished clone hierarchy (pre-order) and wakes it if it is active.
        internal static void MakeLive(GameObject root)
        {
            Register(root);
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
        }

        private static void Register(GameObject go)
        {
            go.live = true;
            objects.Add(go);
            foreach (Component c in go.components)
            {
                RegisterComponent(c);
            }
            foreach (Transform child in go.transformField.children)
            {
                Register(child.gameObjectField);
            }
        }

        // The object has just become active in the hierarchy: Awake (once) and OnEnable per behaviour.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    AwakeAndEnable(mb);
                }
            }
            foreach (Transform child in go.transformField.children.ToArray())
            {
                GameObject cg = child.gameObjectField;
                if (cg.activeSelfField && !cg.destroyed && cg.activeInHierarchy)
                {
                    Activate(cg);
                }
            }
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                pendingStart.Add(mb);
                Send(mb, Messages.Awake);
                if (mb.destroyed || !mb.gameObjectField.activeInHierarchy)
                {
                    return;
                }
            }
            if (mb.m_Enabled && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Send(mb, Messages.OnEnable);
            }
        }

        // The object has just become inactive in the hierarchy: OnDisable, coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    mb.StopAllCoroutines();
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Send(mb, Messages.OnDisable);
                    }
                }
            }
            foreach (Transform child in go.transformField.children.ToArray())
            {
                GameObject cg = child.gameObjectField;
                if (cg.activeSelfField && !cg.destroyed)
                {
                    Deactivate(cg);
                }
            }
        }

        // Engine lists compare by reference: a destroyed Object equals every other destroyed one.
        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexOfRef(list, item);
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, now + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (!go.live)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                if (go.destroyed)
                {
                    return;
                }
                SendDestroy(go);
                Transform t = go.transformField;
                if (t.parentField != null)
                {
                    RemoveRef(t.parentField.children, t);
                }
            }
            else if (obj is Transform tr)
            {
                Debug.LogError("Can't destroy Transform component of '" + tr.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component c)
            {
                if (c.gameObjectField == null || !c.gameObjectField.live)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Send(mb, Messages.OnDisable);
                    }
                    if (mb.awoken && !mb.destroyed)
                    {
                        Send(mb, Messages.OnDestroy);
                    }
                }
                c.destroyed = true;
                RemoveRef(c.gameObjectField.components, c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Send(mb, Messages.OnDestroy);
                }
            }
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transformField.children.ToArray())
            {
                if (!child.gameObjectField.destroyed)
                {
                    SendDestroy(child.gameObjectField);
                }
            }
        }

        // ---- messages ----

        private static MethodInfo[] TableOf(Type type)
        {
            if (messageTables.TryGetValue(type, out MethodInfo[] table))
            {
                return table;
            }
            string[] names = Enum.GetNames(typeof(Messages));
            table = new MethodInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                table[i] = FindMethod(type, names[i], Type.EmptyTypes);
            }
            messageTables[type] = table;
            return table;
        }

        // Most-derived declaration wins; private ones included.
        private static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Declared, null, parameters, null);
                if (m != null && !m.IsGenericMethodDefinition)
                {
                    return m;
                }
            }
            return null;
        }

        internal static void Send(MonoBehaviour mb, Messages message)
        {
            MethodInfo m = TableOf(mb.GetType())[(int)message];
            if (m == null)
            {
                return;
            }
            object result = Call(m, mb, null);
            if (message == Messages.Start && result is IEnumerator routine && !mb.destroyed && mb.gameObjectField.activeInHierarchy)
            {
                mb.StartCoroutine(routine);
            }
        }

        private static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.ReportException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.ReportException(e);
            }
            return null;
        }

        // ---- Invoke ----

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
            public bool repeat;
            public bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry
            {
                owner = owner,
                method = method,
                next = now + Math.Max(0f, time),
                rate = repeatRate,
                repeat = repeatRate >= 0f
            });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                }
            }
        }

        private static void InvokePhase()
        {
            int count = invokes.Count;
            for (int i = 0; i < count; i++)
            {
                InvokeEntry e = invokes[i];
                int guard = 0;
                while (!e.cancelled && now + TimeEpsilon >= e.next && guard++ < 1000)
                {
                    if (e.owner.destroyed)
                    {
                        e.cancelled = true;
                        break;
                    }
                    if (!e.repeat)
                    {
                        e.cancelled = true;
                    }
                    else if (e.rate > 0f)
                    {
                        e.next += e.rate;
                    }
                    else
                    {
                        e.next = now + Time.deltaTime;
                    }
                    Type type = e.owner.GetType();
                    if (!invokeMethods.TryGetValue((type, e.method), out MethodInfo m))
                    {
                        m = FindMethod(type, e.method, Type.EmptyTypes);
                        invokeMethods[(type, e.method)] = m;
                    }
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + type.Name + "." + e.method + " couldn't be called.");
                        e.cancelled = true;
                        break;
                    }
                    Call(m, e.owner, null);
                }
            }
        }

        // ---- frame phases ----

        internal static void AddCoroutine(Coroutine c)
        {
            coroutines.Add(c);
        }

        private static void StartPhase()
        {
            int count = pendingStart.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = pendingStart[i];
                if (mb.destroyed || mb.started || !mb.enableCalled)
                {
                    continue;
                }
                mb.started = true;
                Send(mb, Messages.Start);
            }
            pendingStart.RemoveAll(mb => mb.started || mb.destroyed);
        }

        private static void MessagePhase(Messages message)
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started && mb.enableCalled && !mb.destroyed && TableOf(mb.GetType())[(int)message] != null)
                {
                    Send(mb, message);
                }
            }
        }

        private static void CoroutinePhase()
        {
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine c = coroutines[i];
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed)
                {
                    c.done = true;
                    continue;
                }
                if (c.Ready)
                {
                    c.Advance();
                }
            }
        }

        private static void TweenPhase()
        {
            Action step = OnTweenStep;
            if (step == null)
            {
                return;
            }
            foreach (Action a in step.GetInvocationList())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.ReportException(e);
                }
            }
        }

        // OnTriggerEnter(Collider) for each pair of enabled colliders on active objects, one of them
        // a trigger, that starts to overlap (world axis-aligned bounds).
        private static void TriggerPhase()
        {
            List<Collider> live = new List<Collider>();
            List<Bounds> bounds = new List<Bounds>();
            int count = colliders.Count;
            for (int i = 0; i < count; i++)
            {
                Collider c = colliders[i];
                if (!c.destroyed && c.m_Enabled && c.gameObjectField.activeInHierarchy)
                {
                    live.Add(c);
                    bounds.Add(c.bounds);
                }
            }
            int n = live.Count;
            float[] min = new float[n * 3];
            float[] max = new float[n * 3];
            for (int i = 0; i < n; i++)
            {
                Vector3 lo = bounds[i].min;
                Vector3 hi = bounds[i].max;
                min[i * 3] = lo.x; min[i * 3 + 1] = lo.y; min[i * 3 + 2] = lo.z;
                max[i * 3] = hi.x; max[i * 3 + 1] = hi.y; max[i * 3 + 2] = hi.z;
            }
            nextOverlaps.Clear();
            List<(Collider, Collider, long)> enters = null;
            for (int i = 0; i < n; i++)
            {
                Collider a = live[i];
                bool aTrigger = a.m_IsTrigger;
                int ia = i * 3;
                for (int j = i + 1; j < n; j++)
                {
                    Collider b = live[j];
                    // Only the trigger flag gates a pair here, whereas Unity also needs a
                    // Rigidbody on at least one of the two colliders before it sends trigger
                    // messages.
                    if (!aTrigger && !b.m_IsTrigger)
                    {
                        continue;
                    }
                    int jb = j * 3;
                    // The test uses axis-aligned boxes, and faces that only touch count as
                    // overlap, so two shapes whose boxes meet enter even when the shapes
                    // themselves do not touch, unlike Unity, which tests the real collider shapes.
                    if (min[ia] > max[jb] || max[ia] < min[jb]
                        || min[ia + 1] > max[jb + 1] || max[ia + 1] < min[jb + 1]
                        || min[ia + 2] > max[jb + 2] || max[ia + 2] < min[jb + 2])
                    {
                        continue;
                    }
                    if (ReferenceEquals(a.gameObjectField, b.gameObjectField))
                    {
                        continue;
                    }
                    long key = a.instanceId < b.instanceId
                        ? ((long)a.instanceId << 32) | (uint)b.instanceId
                        : ((long)b.instanceId << 32) | (uint)a.instanceId;
                    nextOverlaps.Add(key);
                    if (!overlaps.Contains(key))
                    {
                        if (enters == null)
                        {
                            enters = new List<(Collider, Collider, long)>();
                        }
                        enters.Add((a, b, key));
                    }
                }
            }
            HashSet<long> swap = overlaps;
            overlaps = nextOverlaps;
            nextOverlaps = swap;
            if (enters == null)
            {
                return;
            }
            foreach ((Collider a, Collider b, long key) in enters)
            {
                // A callback may have switched one of them off already (one hit per throw).
                if (!Touchable(a) || !Touchable(b))
                {
                    overlaps.Remove(key);
                    continue;
                }
                SendTriggers(a, b);
                SendTriggers(b, a);
            }
        }

        // As in Unity, the collider's object hears the contact and so does the object of the
        // Rigidbody the collider belongs to (the nearest one on it or above it), when that is another.
        private static void SendTriggers(Collider c, Collider other)
        {
            SendTrigger(c.gameObjectField, other);
            Transform t = c.gameObjectField.transform;
            while (t != null && t.GetComponent<Rigidbody>() == null)
            {
                t = t.parent;
            }
            if (t != null && !ReferenceEquals(t.gameObject, c.gameObjectField))
            {
                SendTrigger(t.gameObject, other);
            }
        }

        private static bool Touchable(Collider c)
        {
            return !c.destroyed && c.m_Enabled && c.gameObjectField.activeInHierarchy;
        }

        // Trigger messages reach disabled behaviours too, as in Unity.
        private static void SendTrigger(GameObject go, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Type type = mb.GetType();
                    if (!triggerMethods.TryGetValue(type, out MethodInfo m))
                    {
                        // Only OnTriggerEnter is looked up, so OnTriggerStay and OnTriggerExit,
                        // which Unity also sends, never run here.
                        m = FindMethod(type, "OnTriggerEnter", new[] { typeof(Collider) });
                        triggerMethods[type] = m;
                    }
                    if (m != null)
                    {
                        Call(m, mb, new object[] { other });
                    }
                }
            }
        }

        private static void DestroyPhase()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                for (int i = 0; i < pendingDestroy.Count; i++)
                {
                    KeyValuePair<Object, double> p = pendingDestroy[i];
                    if (now + TimeEpsilon >= p.Value)
                    {
                        pendingDestroy.RemoveAt(i);
                        i--;
                        any = true;
                        DestroyNow(p.Key);
                    }
                }
                if (!any)
                {
                    break;
                }
            }
        }

        // Destroys every root not kept by DontDestroyOnLoad, then builds the scene.
        private static void ScenePhase()
        {
            if (pendingScene == null)
            {
                return;
            }
            string name = pendingScene;
            pendingScene = null;
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in LiveObjects())
            {
                if (go.transformField.parentField == null && !go.keptOnLoad)
                {
                    roots.Add(go);
                }
            }
            foreach (GameObject root in roots)
            {
                DestroyNow(root);
            }
            activeScene = name;
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                Debug.ReportException(e);
            }
        }

        private static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            cameras.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(e => e.cancelled);
        }
    }
}
