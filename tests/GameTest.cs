using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty save (a temporary file) and a fixed seed, and loads scenes as the host does.</summary>
public abstract class GameTest : IDisposable
{
    static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "fish-tests-" + Environment.ProcessId + ".prefs");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Printed = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        PlayerPrefs.DeleteAll();
        Engine.Clear();
        Engine.QuitRequested = false;
        GooglePlayTest.Scores.Clear();
        UnityEngine.Random.InitState(1);
        Console.SetOut(Printed);
        Scenes.Setup();
    }

    public void Dispose()
    {
        foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) Input.SetKey(k, false);
        Console.SetOut(console);
    }

    /// <summary>Loads the scene and runs its first frame, so every Start has run.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    protected static GameObject Obj(string name) { return Engine.Objects.Find(o => o.name == name); }
    protected static T Find<T>() where T : Component { return Engine.Objects.Find(o => o.GetComponent<T>() != null)?.GetComponent<T>(); }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static string TextOf(string name) { return Obj(name).GetComponent<UnityEngine.UI.Text>().text; }
}
