// Stand-in for the Unity engine (not available here): objects, components, transforms and the frame loop that runs
// the game's scripts the way Unity does (Awake, Start, Update, OnDestroy, Invoke, coroutines, deferred Destroy, scene
// loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Engine.Clone(source, null);
            clone.name = source.name + "(Clone)";
            // The rotation argument is ignored here, unlike Unity, which applies it to the clone.
            clone.transform.position = position;
            Engine.AwakeTree(clone);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>Destroys at the end of the frame, or after t seconds; Destroy(null) does nothing.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; }
        internal void SetActiveQuietly(bool value) { activeSelf = value; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here, unlike Unity, which sends them to scripts
            // whenever the active state changes.
            activeSelf = value;
            if (value && activeInHierarchy) Engine.AwakeTree(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is RectTransform rt) return (T)(Component)ReplaceTransform(rt);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.AwakeTree(this);
            return c;
        }

        // A RectTransform takes the place of the plain Transform, keeping parent, children and position.
        RectTransform ReplaceTransform(RectTransform rt)
        {
            Transform old = transform;
            rt.go = this;
            rt.localPosition = old.localPosition;
            rt.localScale = old.localScale;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            rt.children = old.children;
            foreach (Transform child in rt.children) child.parentTransform = rt;
            components[0] = rt;
            transform = rt;
            return rt;
        }

        /// <summary>The first active object with that name, as Unity's GameObject.Find.</summary>
        public static GameObject Find(string name) { return Engine.Objects.Find(o => o.name == name && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public string tag { get { return go.tag; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
    }

    /// <summary>A MonoBehaviour made with new has no GameObject and is never run.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.Target == this && i.Method == methodName); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { Target = this, Routine = routine };
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Target;
        internal IEnumerator Routine;
        internal float ResumeAt;
        internal int YieldFrame;
        internal bool Done;
        internal void Advance()
        {
            Done = Routine == null || !Routine.MoveNext();
            YieldFrame = Time.frameCount;
            // A yielded Coroutine, null or any other value resumes on the next frame here, whereas
            // Unity waits for a yielded Coroutine to finish.
            if (!Done) ResumeAt = Routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }
    }

    /// <summary>World position is the parent's position plus localPosition; right and up follow localEulerAngles.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, which applies them when
            // converting between local and world position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Only this transform's own angles count here, while Unity's right and up are world
        /// directions that include every parent's rotation.
        /// </summary>
        public Vector3 right { get { return Rotate(Vector3.right); } }
        public Vector3 up { get { return Rotate(Vector3.up); } }

        // Unity's Euler order: around Z, then X, then Y.
        Vector3 Rotate(Vector3 v)
        {
            float z = localEulerAngles.z * Mathf.Deg2Rad, x = localEulerAngles.x * Mathf.Deg2Rad, y = localEulerAngles.y * Mathf.Deg2Rad;
            v = new Vector3(v.x * (float)Math.Cos(z) - v.y * (float)Math.Sin(z), v.x * (float)Math.Sin(z) + v.y * (float)Math.Cos(z), v.z);
            v = new Vector3(v.x, v.y * (float)Math.Cos(x) - v.z * (float)Math.Sin(x), v.y * (float)Math.Sin(x) + v.z * (float)Math.Cos(x));
            v = new Vector3(v.x * (float)Math.Cos(y) + v.z * (float)Math.Sin(y), v.y, -v.x * (float)Math.Sin(y) + v.z * (float)Math.Cos(y));
            // The rounding to five decimals belongs to this stub; Unity returns the unrounded
            // values.
            return new Vector3((float)Math.Round(v.x, 5), (float)Math.Round(v.y, 5), (float)Math.Round(v.z, 5));
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 sizeDelta;
        public Vector2 anchorMin, anchorMax;
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Only the size is set and the inset is ignored, whereas Unity also moves and
            // re-anchors the rectangle against that parent edge.
            if (edge == Edge.Left || edge == Edge.Right) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string menuName) { } }

    /// <summary>
    /// The frame loop and object registry that the host drives: Step runs one frame (Start, Update, trigger
    /// contacts, Invoke and coroutines, then end-of-frame destroys and scene loads).
    /// </summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour Target; public string Method; public float Time; public float Repeat; }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static bool building;
        public static bool QuitRequested;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs a builder with Awake held back, then wakes every active object it made (as a scene load does).</summary>
        public static void Build(Action builder)
        {
            building = true;
            try { builder(); } finally { building = false; }
            foreach (GameObject o in Objects.ToArray()) if (o.activeInHierarchy) AwakeTree(o);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * Time.deltaTime;
            Input.BeginFrame();
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (b.isActiveAndEnabled && !b.destroyed && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (b.isActiveAndEnabled && !b.destroyed && b.started) Call(b, "Update");
            // Trigger contacts are processed after Update here, while Unity runs its physics step
            // and trigger messages before Update.
            Physics2D.Step();
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.Time > Time.time + 1e-4f || !invokes.Contains(i)) continue;
                if (i.Repeat < 0) invokes.Remove(i); else i.Time += Math.Max(i.Repeat, Time.deltaTime);
                if (i.Target.destroyed) invokes.Remove(i); else Call(i.Target, i.Method);
            }
            // A script that is only disabled loses its coroutines here. Unity keeps them running
            // and stops them only when the GameObject is deactivated or the script destroyed.
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Target.destroyed || !c.Target.isActiveAndEnabled) c.Done = true;
                else if (c.YieldFrame < Time.frameCount && c.ResumeAt <= Time.time + 1e-4f) c.Advance();
            coroutines.RemoveAll(c => c.Done);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.ToArray())
                if (d.Value <= Time.time + 1e-4f) { destroys.Remove(d); DestroyNow(d.Key); }
            SceneManagement.SceneManager.LoadPending();
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject o in Objects) foreach (Component c in o.components) if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        internal static void AwakeTree(GameObject o)
        {
            if (building || o.isAsset || !o.activeInHierarchy) return;
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (Transform child in o.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        /// <summary>Calls a script method by name, whatever its access, as Unity does; an exception is logged.</summary>
        public static object Call(MonoBehaviour target, string name, params object[] args)
        {
            string key = target.GetType().FullName + "." + name + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + inner.StackTrace.Split('\n')[0].Trim() + ")");
                return null;
            }
        }

        // Each component is a copy of its fields, pointed at the copied object.
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActiveQuietly(source.activeSelf);
            go.components.Clear();
            foreach (Component c in source.components)
            {
                // Fields are shared, not copied: a clone uses the same lists and still points at
                // the original's objects. Unity instead copies serialized fields and remaps
                // references inside the copied hierarchy.
                Component copy = (Component)c.ShallowCopy();
                copy.go = go;
                if (copy is MonoBehaviour b) { b.awoken = false; b.started = false; }
                if (copy is Transform t) { t.children = new List<Transform>(); t.parentTransform = null; go.transform = t; }
                go.components.Add(copy);
            }
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform);
            return go;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                    c.destroyed = true;
                }
                Objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                // Removing a single script calls no OnDestroy here, unlike Unity.
                if (c.go != null) c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>Destroys every scene object and pending timer (a scene change, or a fresh start for a test).</summary>
        public static void Clear()
        {
            foreach (GameObject o in Objects.ToArray()) if (o.transform.parent == null) DestroyNow(o);
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics2D.Clear();
        }
    }
}
