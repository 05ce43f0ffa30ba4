// Stand-in for the Unity engine (not available here): UI components, pointer events, UnityEvent and scene loading,
// with the members the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex { public Vector3 position; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners whose target object has been destroyed are skipped, as in Unity.</summary>
    public class UnityEventBase<TAction> where TAction : Delegate
    {
        protected readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) { listeners.Add(call); }
        public void RemoveListener(TAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        protected IEnumerable<TAction> Live()
        {
            foreach (TAction a in listeners.ToArray())
                if (!(a.Target is Object o) || o != null) yield return a;
        }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (UnityAction a in Live()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Live()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult { public GameObject gameObject; }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public RaycastResult pointerPressRaycast;
        public RaycastResult pointerCurrentRaycast;
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>How the host sends a pointer event: to the first object, from the pressed one up its parents, that handles it.</summary>
    public static class ExecuteEvents
    {
        public static GameObject ExecuteHierarchy<T>(GameObject root, Action<T> call) where T : IEventSystemHandler
        {
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is T handler && c is Behaviour b && b.isActiveAndEnabled)
                    {
                        handled = true;
                        try { call(handler); } catch (Exception e) { Debug.LogError(e); }
                    }
                if (handled) return t.gameObject;
            }
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Material material;
    }

    public class Image : Graphic { public Sprite sprite; }

    /// <summary>Builds one quad (4 vertices, 6 indices) per character, '\n' included, then runs the object's mesh effects.</summary>
    public class Text : Graphic
    {
        public string text = "";
        public VertexHelper BuildMesh()
        {
            VertexHelper vh = new VertexHelper();
            float x = 0, y = 0;
            foreach (char ch in text)
            {
                int first = vh.currentVertCount;
                // Every glyph is a fixed 10 by 20 quad, whatever the font, size or character;
                // Unity lays text out from the font.
                foreach (Vector3 corner in new[] { new Vector3(0, 0), new Vector3(0, 20), new Vector3(10, 20), new Vector3(10, 0) })
                    vh.AddVert(new UIVertex { position = new Vector3(x, y) + corner });
                vh.AddTriangle(first, first + 1, first + 2);
                vh.AddTriangle(first + 2, first + 3, first);
                if (ch == '\n') { x = 0; y -= 20; } else x += 10;
            }
            foreach (Component c in gameObject.components.ToArray())
                if (c is BaseMeshEffect effect) effect.ModifyMesh(vh);
            return vh;
        }
    }

    /// <summary>
    /// A plain field here, with no clamping to a range and no change event, unlike Unity's Slider.
    /// </summary>
    public class Slider : UIBehaviour { public float value; }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing here handles a pointer click, so onClick runs only when code invokes it; Unity's
        /// Button invokes it on a click.
        /// </summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>A drag moves the content by the pointer's delta.</summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform viewport;
        public RectTransform content;
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// Moves the content by the raw delta on both axes, with no bounds, elasticity, inertia or
        /// axis flags, unlike Unity's ScrollRect.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { content.anchoredPosition += eventData.delta; }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount { get { return vertices.Count; } }
        public void AddVert(UIVertex v) { vertices.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    /// <summary>Scenes are built in code by the builder the host registered under each name; a load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active, pending;

        public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            Engine.Clear();
            active = name;
            Debug.Log("scene: " + name);
            // A name that was never registered throws KeyNotFoundException here at the end of the
            // frame; Unity instead logs an error and loads nothing.
            Engine.Build(builders[name]);
        }
    }
}
