// Stand-in for the Unity engine: the player loop (life cycle messages, coroutines, invokes,
// plain physics, destruction), the blank-scene rules and the host side that Player and the
// tests drive. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool mouseDown, mousePending;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        // ---- host side ----

        /// <summary>Makes a blank scene root (it stands for an object the scene file would hold).</summary>
        public static GameObject CreateSceneRoot(string name)
        {
            return new GameObject(name, true, false);
        }

        /// <summary>The live root objects of the scene, in the order they were made.</summary>
        public static GameObject[] SceneRoots() { return roots.Where(r => !r.destroyed).ToArray(); }

        /// <summary>Whether a coroutine that the behaviour started is still running.</summary>
        public static bool IsRunning(MonoBehaviour owner) { return coroutines.Any(c => c.owner == owner && !c.done); }

        /// <summary>Presses the mouse for the next frame.</summary>
        public static void PressMouse() { mousePending = true; }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void RunFrame(float step)
        {
            mouseDown = mousePending;
            mousePending = false;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Component> all = LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            List<Behaviour> live = all.OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
                if (b.enabled && b.awoken && !b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (Behaviour b in live)
                if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            // Physics steps once per frame, after Update, by the scaled frame time, and this frame
            // sends no FixedUpdate or LateUpdate. Unity instead runs physics and FixedUpdate in
            // fixed-length steps before Update, and calls LateUpdate after Update.
            foreach (Rigidbody body in all.OfType<Rigidbody>()) if (!body.destroyed) body.Simulate(Time.deltaTime);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.time < inv.at || !inv.owner.gameObject.activeInHierarchy) continue;
                Call(inv.owner, inv.method);
                if (inv.rate > 0) inv.at += inv.rate; else invokes.Remove(inv);
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (!(co.waitFor is WaitForEndOfFrame)) Step(co);
            foreach (Coroutine co in coroutines.ToArray())
                if (co.waitFor is WaitForEndOfFrame) { co.waitFor = null; Step(co, true); }
            coroutines.RemoveAll(c => c.done);
            foreach (var pair in destroyQueue.ToArray())
                if (Time.time >= pair.Value)
                {
                    destroyQueue.Remove(pair);
                    DestroyNow(pair.Key);
                }
            mouseDown = false;
        }

        /// <summary>Unloads the scene: every root not kept by DontDestroyOnLoad is destroyed.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.keep) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.RemoveAll(c => c.done || c.owner == null);
        }

        // ---- life cycle ----

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return roots.ToArray().Where(r => !r.destroyed).SelectMany(r => r.SelfAndDescendants());
        }

        internal static GameObject MakeChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, true, parent.asset);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = m;
            return m;
        }

        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                if (b.gameObject.blank) FillBlankFields(b);
                Call(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.enableCalled = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.enableCalled = false;
            // Each call here ends all of the behaviour's coroutines. In Unity, coroutines keep
            // running when a behaviour is merely disabled; they stop only when its GameObject is
            // deactivated or the behaviour is destroyed.
            foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
            Call(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            go.everActive = true;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Wake(b);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                if (b.enableCalled) Disable(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (GameObject g in go.SelfAndDescendants().Reverse().ToArray())
                {
                    foreach (Behaviour b in g.components.OfType<Behaviour>())
                        if (b.awoken) Call(b, "OnDestroy");
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enableCalled) Disable(b);
                if (c is Behaviour bb && bb.awoken) Call(bb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- coroutines ----

        internal static void Step(Coroutine co, bool endOfFrame = false)
        {
            if (co.done) return;
            if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt) return;
            if (co.waitFor is Coroutine inner && !inner.done) return;
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                co.waitFor = y;
                return;
            }
            co.done = true;
        }

        // ---- Instantiate ----

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            if (clone.activeInHierarchy) Activate(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.blank, false);
            go.activeSelfValue = src.activeSelfValue;
            go.everActive = false;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            Transform t = go.transform, s = src.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            ((RectTransform)t).anchoredPosition = ((RectTransform)s).anchoredPosition;
            ((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
            foreach (Component c in src.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectValue = go;
                go.components.Add(copy);
                map[c] = copy;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                // UnityEvent fields are skipped, so a clone's events stay as its constructor left
                // them, unlike Unity, which copies persistent listeners on Instantiate. Other
                // values that are not Objects, such as lists or plain serializable classes, are
                // shared by reference with the original, whereas Unity gives the clone its own
                // copy.
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                object v = f.GetValue(src);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                {
                    Array copy = (Array)arr.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                    v = copy;
                }
                f.SetValue(dst, v);
            }
        }

        // ---- blank scene ----

        static bool IsAsset(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t)
                && t != typeof(GameObject) && !t.IsAbstract && t != typeof(Object);
        }

        static object BlankValue(GameObject owner, Type type, string name)
        {
            if (type == typeof(GameObject)) return MakeChild(owner, name);
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return MakeChild(owner, name).GetComponent(type);
            if (IsAsset(type))
            {
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            return null;
        }

        /// <summary>
        /// Every null serialized reference on a behaviour of a blank object is filled with a new
        /// child object, component or asset, and arrays of such types get ten of them. In a Unity
        /// scene, a field holds only what the scene assigned to it.
        /// </summary>
        static void FillBlankFields(Behaviour b)
        {
            foreach (FieldInfo f in SerializedFields(b.GetType()))
            {
                if (f.GetValue(b) != null) continue;
                Type type = f.FieldType;
                if (type.IsArray && type.GetArrayRank() == 1)
                {
                    Type e = type.GetElementType();
                    if (!(e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e) || IsAsset(e))) continue;
                    Array arr = Array.CreateInstance(e, 10);
                    for (int i = 0; i < 10; i++) arr.SetValue(BlankValue(b.gameObject, e, f.Name + i), i);
                    f.SetValue(b, arr);
                }
                else
                {
                    object v = BlankValue(b.gameObject, type, f.Name);
                    if (v != null) f.SetValue(b, v);
                }
            }
        }
    }
}
