// Engine stand-in: Unity's object model (Object with its fake null, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), messages and coroutines. The world that runs them is in World.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }
        public static void Destroy(Object obj) { World.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { World.KeepOnLoad(obj); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in World.ActiveComponents(type)) return c;
            return null;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = new List<Component>(World.ActiveComponents(type));
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
        /// <summary>
        /// This stub returns just the name, while Unity appends the type in parentheses, as in
        /// Player (UnityEngine.GameObject). For a component this prints its owner's name alone.
        /// </summary>
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        string tagName = "Untagged";

        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            World.Register(this);
        }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        public GameObject gameObject { get { return this; } }

        // Unity 3.x: each object has its own active flag; SetActiveRecursively sets the whole subtree.
        public bool active
        {
            get { return activeSelf; }
            set { if (activeSelf == value) return; activeSelf = value; World.ActiveChanged(this); }
        }
        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Cloner.SerializedDefaults(c);
            Attach(c);
            World.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (T c in GetComponentsInChildren<T>()) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list) where T : Component
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components) if (!c.destroyed && c is T) list.Add((T)c);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }

        /// <summary>
        /// A tag that no object carries gives null in this stub, unlike Unity, which throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.Objects()) if (go.activeSelf && go.tagName == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

        public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
        public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
        public Animation animation { get { return owner.GetComponent<Animation>(); } }
        public Camera camera { get { return owner.GetComponent<Camera>(); } }
        public Collider collider { get { return owner.GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }
        public ParticleEmitter particleEmitter { get { return owner.GetComponent<ParticleEmitter>(); } }
        public GUIText guiText { get { return owner.GetComponent<GUIText>(); } }

        internal virtual void Cloned(Component source, Dictionary<Object, Object> map) { }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        public bool enabled
        {
            get { return enabledSelf; }
            set { if (enabledSelf == value) return; enabledSelf = value; World.EnabledChanged(this); }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
        internal int lastFrame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null) { World.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object result = Messages.Invoke(this, m, value, value != null);
            IEnumerator routine = result as IEnumerator;
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        internal bool keepOnLoad;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = Quaternion.Norm(value); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles
        {
            get { return Quaternion.ToEuler(localRot); }
            set { localRot = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // World position and rotation are kept but localScale is not, unlike Unity, which also
            // adjusts localScale to keep world scale. Under a parent scaled by 2, the child
            // therefore becomes twice as large in this stub.
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p; rotation = r;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        internal void SetParentLocal(Transform p)
        {
            parentTransform = p;
            p.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPos + Quaternion.Rotate(localRot, Vector3.Scale(localScl, p));
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }
        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 q = parentTransform == null ? w : parentTransform.InverseTransformPoint(w);
            Vector3 r = Quaternion.Rotate(Quaternion.Inverse(localRot), q - localPos);
            return new Vector3(Div(r.x, localScl.x), Div(r.y, localScl.y), Div(r.z, localScl.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : Quaternion.Norm(Quaternion.Mul(parentTransform.rotation, localRot)); }
            set
            {
                localRot = Quaternion.Norm(parentTransform == null ? value
                    : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value));
            }
        }
        public Vector3 eulerAngles
        {
            get { return Quaternion.ToEuler(rotation); }
            set { rotation = Quaternion.Euler(value); }
        }
        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 forward
        {
            get { return Quaternion.Rotate(rotation, Vector3.forward); }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 right
        {
            get { return Quaternion.Rotate(rotation, Vector3.right); }
            set { rotation = FromTo(Vector3.right, value); }
        }
        public Vector3 up
        {
            get { return Quaternion.Rotate(rotation, Vector3.up); }
            set { rotation = FromTo(Vector3.up, value); }
        }
        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            Vector3 a = from.normalized, b = to.normalized;
            float d = Vector3.Dot(a, b);
            if (d < -0.99999f)
            {
                Vector3 axis = Vector3.Cross(a, Vector3.forward);
                if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(a, Vector3.up);
                axis = axis.normalized;
                return new Quaternion(axis.x, axis.y, axis.z, 0);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Quaternion.Norm(new Quaternion(c.x, c.y, c.z, 1 + d));
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-9f) rotation = Quaternion.LookRotation(dir);
        }
        public Vector3 TransformDirection(Vector3 direction) { return Quaternion.Rotate(rotation, direction); }
    }
}
