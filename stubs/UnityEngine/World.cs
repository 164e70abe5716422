// Engine stand-in: the one global world that plays Unity's part. It keeps the scene's objects, calls the
// script lifecycle in Unity's order (Awake, OnEnable, Start, Update, coroutines, LateUpdate, OnGUI,
// Destroy at the end of the frame), loads levels through the builders the host registers, and clones
// hierarchies for Instantiate. EngineHost is the face the host uses to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host calls to run the world: scenes, resources, frames and the log.</summary>
    public static class EngineHost
    {
        public static Action<string> Log = Console.WriteLine;
        public static void RegisterScene(int index, Action build) { World.scenes[index] = build; }
        public static void RegisterResource(string path, Func<Object> load) { Resources.registry[path] = load; }
        public static int LoadedLevel { get { return World.loadedLevel; } }

        /// <summary>Builds a prefab or other asset: objects made in build stay out of the scene.</summary>
        public static T BuildAsset<T>(Func<T> build) where T : Object
        {
            World.assetMode++;
            try { return build(); } finally { World.assetMode--; }
        }

        public static void LoadLevel(int index) { World.DoLoad(index); }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt) { World.Frame(dt); }

        /// <summary>Clears the whole world (every object, kept ones too) and the engine's static state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in World.all.ToArray()) World.DestroyNow(go);
            World.all.Clear();
            World.destroyQueue.Clear();
            World.pendingLevel = -1;
            World.loadedLevel = -1;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Physics.Reset();
        }

        public static IEnumerable<GameObject> Objects() { return World.Objects(); }
    }

    internal static class World
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int assetMode, building, loadedLevel = -1, pendingLevel = -1;
        internal static AsyncOperation pendingOperation;

        internal static void Log(string text) { EngineHost.Log(text); }
        internal static void LogError(string text) { EngineHost.Log("Error: " + text); }

        internal static void Register(GameObject go)
        {
            if (assetMode > 0) { go.isAsset = true; return; }
            all.Add(go);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in all.ToArray()) if (!go.destroyed) yield return go;
        }

        internal static IEnumerable<Component> ActiveComponents(Type type)
        {
            foreach (GameObject go in Objects())
                if (go.activeSelf)
                    foreach (Component c in go.components.ToArray())
                        if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
        }

        static bool Live(GameObject go) { return !go.isAsset && building == 0 && !go.destroyed; }

        internal static void ComponentAdded(Component c)
        {
            if (Live(c.owner) && c.owner.activeSelf) Activate(c);
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (!Live(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeSelf) Activate(c);
                else
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    mb.coroutines.Clear();
                    if (mb.enabledSelf) Call(mb, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !Live(b.owner) || !b.owner.activeSelf || !mb.awoken) return;
            Call(mb, b.enabledSelf ? "OnEnable" : "OnDisable");
        }

        static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledSelf && !mb.destroyed && mb.owner.activeSelf) Call(mb, "OnEnable");
        }

        internal static void ActivateTree(List<GameObject> created)
        {
            foreach (GameObject go in created)
                if (go.activeSelf && !go.destroyed)
                    foreach (Component c in go.components.ToArray()) Activate(c);
        }

        internal static void KeepOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.keepOnLoad = true;
        }

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                // Unlike Unity, no OnDisable or OnDestroy is called on scripts destroyed here,
                // whether at the end of a frame, on a level load or on reset.
                foreach (Component c in go.components) { c.destroyed = true; Release(c); }
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                all.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                comp.destroyed = true;
                comp.owner.components.Remove(comp);
                Release(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void Release(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.coroutines.Clear();
            Physics.Forget(c);
        }

        internal static bool DoLoad(int index)
        {
            Action build;
            if (!scenes.TryGetValue(index, out build))
            {
                Log("[scene] level " + index + " is not built yet");
                return false;
            }
            foreach (GameObject go in all.ToArray())
                if (go.transform.parent == null && !go.transform.keepOnLoad) DestroyNow(go);
            int first = all.Count;
            building++;
            try { build(); }
            finally { building--; }
            loadedLevel = index;
            Log("[scene] loaded level " + index);
            ActivateTree(all.GetRange(first, all.Count - first));
            return true;
        }

        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            Physics.Step();
            foreach (GameObject go in all.ToArray())
                if (go.activeSelf && !go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is ITicking) ((ITicking)c).Tick(Time.deltaTime);
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (Runs(mb) && !mb.started) { mb.started = true; StartCall(mb); }
            foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.started) Call(mb, "Update");
            Coroutines.Tick();
            foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
            GUI.RunEvents(live);
            Input.EndFrame();
            EndOfFrame();
        }

        static void StartCall(MonoBehaviour mb)
        {
            MethodInfo m = Messages.Find(mb.GetType(), "Start");
            if (m == null) return;
            IEnumerator routine = Messages.Invoke(mb, m, null, false) as IEnumerator;
            if (routine != null) Coroutines.Start(mb, routine, "Start");
        }

        internal static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledSelf && mb.awoken && mb.owner.activeSelf && !mb.owner.destroyed;
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in all.ToArray())
                if (go.activeSelf && !go.destroyed)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                AsyncOperation op = pendingOperation;
                pendingLevel = -1; pendingOperation = null;
                if (DoLoad(level) && op != null) op.isDone = true;
            }
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Messages.Find(mb.GetType(), name);
            if (m != null) Messages.Invoke(mb, m, null, false);
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
            cache[key] = found;
            return found;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (go.destroyed || !go.activeSelf) return;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                MethodInfo m = Find(mb.GetType(), name);
                if (m == null) continue;
                received = true;
                IEnumerator routine = Invoke(mb, m, value, hasValue) as IEnumerator;
                if (routine != null) Coroutines.Start(mb, routine, name);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                World.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static object Invoke(object target, MethodInfo m, object value, bool hasValue)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException)
            {
                World.LogError("Failed to call function " + m.Name + " of class " + m.DeclaringType.Name
                    + ": the argument " + (value == null ? "null" : value.GetType().Name) + " does not fit "
                    + m.GetParameters()[0].ParameterType.Name);
            }
            return null;
        }

        internal static void Report(Exception e)
        {
            string where = "";
            if (e.StackTrace != null)
                foreach (string frame in e.StackTrace.Split('\n'))
                    if (!frame.Contains(" System.") && !frame.Contains("UnityEngine.World") && !frame.Contains("UnityEngine.Messages"))
                    {
                        where = frame.Trim();
                        break;
                    }
            World.Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + where);
        }
    }

    internal static class Coroutines
    {
        static int tickFrame = -1;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.methodName = name;
            c.stack.Push(routine);
            // A coroutine on an inactive object is returned without ever running and nothing is
            // logged; Unity refuses it with an error that the object is inactive.
            if (!owner.owner.activeSelf || owner.destroyed) return c;
            owner.coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Messages.Report(e); c.done = true; break; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null) c.resumeAt = Time.time + wait.seconds;
                c.waitingFor = current;
                break;
            }
            if (c.done) c.owner.coroutines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waitingFor;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= c.resumeAt;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).done;
            // Any other yield value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes at
            // the next frame's tick. In Unity the first resumes at the end of the same frame and
            // the second after the next physics step.
            return true;
        }

        internal static void Tick()
        {
            tickFrame = Time.frameCount;
            foreach (MonoBehaviour mb in World.Behaviours())
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && c.lastFrame != tickFrame && !mb.destroyed && Ready(c)) Step(c);
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null) return original == null ? null : Copy(original);
            GameObject source = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> created = new List<GameObject>();
            World.building++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map, created);
                clone.name = source.name + "(Clone)";
                clone.transform.position = source.transform.position;
                clone.transform.rotation = source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
            }
            finally { World.building--; }
            World.ActivateTree(created);
            return go != null ? clone : (Object)map[comp];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject clone = new GameObject(source.name);
            created.Add(clone);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.activeSelf = source.activeSelf;
            if (parent != null) { clone.transform.SetParentLocal(parent); }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, clone.transform, map, created);
            return clone;
        }

        static bool IsBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && !IsBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    // Private fields of the game's scripts are not copied even when marked
                    // [SerializeField], whereas Unity's Instantiate does copy them.
                    if (!engine && !f.IsPublic) continue;
                    object value = f.GetValue(source);
                    bool keep;
                    object copied = CopyValue(value, f.FieldType, map, engine, out keep);
                    if (keep) f.SetValue(target, copied);
                }
            }
            Component c = source as Component;
            if (c != null) ((Component)target).Cloned(c, map);
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, bool engine, out bool keep)
        {
            keep = true;
            if (value == null) return null;
            Object o = value as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type vt = value.GetType();
            if (vt.IsValueType || value is string) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    bool k;
                    copy.SetValue(CopyValue(array.GetValue(i), vt.GetElementType(), map, engine, out k), i);
                }
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    bool k;
                    list.Add(CopyValue(item, vt.GetGenericArguments()[0], map, engine, out k));
                }
                return list;
            }
            // A delegate is shared with the clone as it is; Unity does not serialize delegates, so
            // there the clone gets none.
            if (value is Delegate) return value;
            // Unity serializes the game's own [Serializable] classes, not the framework's collections.
            bool own = vt.Assembly != typeof(object).Assembly && (vt.Namespace == null || !vt.Namespace.StartsWith("System"));
            if ((own && (vt.Attributes & TypeAttributes.Serializable) != 0) || vt.Assembly == typeof(Object).Assembly)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(value, copy, map);
                return copy;
            }
            keep = engine;
            return value;
        }

        /// <summary>
        /// As Unity's serializer does for a script, leaves no serialized field null: strings are empty,
        /// arrays and lists empty, the game's own serializable classes new.
        /// </summary>
        internal static void SerializedDefaults(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            for (Type t = c.GetType(); t != null && !IsBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && !ft.GetElementType().IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        static Object Copy(Object original)
        {
            Object copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
