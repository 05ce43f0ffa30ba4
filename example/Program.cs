// The host: starts the game at "Level_01" and plays it from typed commands, one a line (see README).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") Execute(line);
    }

    public static void Start()
    {
        Scenes.Setup();
        SceneManager.LoadScene("Level_01");
        Engine.Step();
        Engine.Step();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Execute(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        if (a[0] == "click") Click(a[1]);
        else if (a[0] == "key") Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), a.Length > 2 ? Number(a[2]) : 0);
        else if (a[0] == "drag") Drag(a[1], new Vector2(Number(a[2]), Number(a[3])), new Vector2(Number(a[4]), Number(a[5])), a.Length > 6 ? Number(a[6]) : 0.2f);
        else if (a[0] == "wait") Engine.Run(Number(a[1]));
        else if (a[0] == "show") Show();
        else Console.WriteLine("commands: click NAME | key KEY [SECONDS] | drag NAME FROMX FROMY TOX TOY [SECONDS] | wait SECONDS | show | quit");
    }

    /// <summary>
    /// Runs a frame (so a new scene has started), presses the active Button with that name unless an Image covers it,
    /// then runs a frame.
    /// </summary>
    public static void Click(string name)
    {
        Engine.Step();
        GameObject go = Engine.Objects.Find(o => o.name == name && o.activeInHierarchy && o.GetComponent<Button>() != null);
        if (go == null) { Console.WriteLine("no active button " + name); return; }
        GameObject cover = CoveredBy(go);
        if (cover != null) { Console.WriteLine(name + " is covered by " + cover.name); return; }
        try { go.GetComponent<Button>().onClick.Invoke(); } catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
        Engine.Step();
    }

    /// <summary>An active Image drawn over the object: a later sibling of it or of a parent, the order Unity draws and hits them in.</summary>
    static GameObject CoveredBy(GameObject go)
    {
        for (Transform t = go.transform; t.parent != null; t = t.parent)
        {
            bool later = false;
            for (int i = 0; i < t.parent.childCount; i++)
            {
                Transform sibling = t.parent.GetChild(i);
                Image image = sibling.GetComponent<Image>();
                if (later && image != null && image.isActiveAndEnabled) return sibling.gameObject;
                later = later || sibling == t;
            }
        }
        return null;
    }

    /// <summary>Holds a key for that long, one frame at least.</summary>
    public static void Key(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Engine.Step();
        Engine.Run(seconds - Time.deltaTime);
        Input.SetKey(key, false);
        Engine.Step();
    }

    /// <summary>Presses on the named object at a screen point, moves the pointer to the other over that time, and releases.</summary>
    public static void Drag(string name, Vector2 from, Vector2 to, float seconds)
    {
        Engine.Step();
        GameObject go = GameObject.Find(name);
        if (go == null) { Console.WriteLine("no active object " + name); return; }
        PointerEventData data = new PointerEventData { position = from };
        data.pointerPressRaycast.gameObject = go;
        data.pointerCurrentRaycast.gameObject = go;
        Input.mousePosition = from;
        ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
        int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
        for (int i = 1; i <= frames; i++)
        {
            Vector2 at = from + (to - from) * ((float)i / frames);
            data.delta = at - data.position;
            data.position = at;
            Input.mousePosition = at;
            ExecuteEvents.ExecuteHierarchy<IDragHandler>(go, h => h.OnDrag(data));
            Engine.Step();
        }
        ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(go, h => h.OnPointerUp(data));
        ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(go, h => h.OnEndDrag(data));
        Engine.Step();
    }

    /// <summary>
    /// After a frame, the scene's name, its active objects with their texts, and where the world objects are. Each
    /// text is drawn as Unity's canvas would: its mesh is built, which runs its mesh effects, and where it has one,
    /// the x of each letter follows the text.
    /// </summary>
    public static void Show()
    {
        Engine.Step();
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject o in Engine.Objects)
        {
            if (!o.activeInHierarchy) continue;
            Text text = o.GetComponent<Text>();
            string where = o.transform is RectTransform ? "" : " at " + o.transform.position;
            if (text != null && text.text != null)
            {
                VertexHelper mesh = text.BuildMesh();
                if (o.GetComponent<BaseMeshEffect>() != null)
                {
                    where += " x";
                    for (int i = 0; i < text.text.Length; i++)
                    {
                        UIVertex corner = default;
                        mesh.PopulateUIVertex(ref corner, i * 4);
                        if (text.text[i] != '\n') where += " " + corner.position.x;
                    }
                }
            }
            Console.WriteLine("  " + o.name + (text != null ? " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"" : "") + where);
        }
    }
}
