using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static singletons: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, built by the example's own builder, with PlayerPrefs
/// cleared; frames run through the stand-in engine.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        SceneControl.Instance.isPlaying = false;
        UnityEngine.Random.InitState(7);
        SceneBuilder.Build();
    }

    protected static void Run(float seconds)
    {
        Program.Execute("wait " + seconds);
    }

    protected static void Click(string objectName, string method)
    {
        Program.Execute("click " + objectName + " " + method);
    }

    /// <summary>The text shown at a path, or null when no active Text is there.</summary>
    protected static string Shown(string path)
    {
        string line = Program.Texts().FirstOrDefault(t => t.StartsWith(path + ": "));
        return line == null ? null : line.Substring(path.Length + 2);
    }

    protected static bool IsActive(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static T[] All<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    protected static void StartLevel()
    {
        Run(1);
        Click("Main", "Btn_OnStartGameClick");
        Run(0.1f);
    }

    /// <summary>Puts the finger on the plane, so that the drag moves it by as much as the finger.</summary>
    protected static void Grab()
    {
        Input.Press(Camera.main.WorldToScreenPoint(Player.Instance.transform.position));
        Engine.Frame();
    }

    protected static void DragTo(float x, float y)
    {
        Input.Move(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        Engine.Frame();
    }

    /// <summary>Plays as a player would: fires while keeping the plane under the lowest virus.</summary>
    protected static bool Play(Func<bool> done, float seconds = 60)
    {
        Grab();
        for (int i = 0; i < seconds * 30 && !done(); i++)
        {
            Virus lowest = All<Virus>().OrderBy(v => v.transform.position.y).FirstOrDefault();
            DragTo(lowest == null ? 0 : lowest.transform.position.x, -10);
        }
        return done();
    }

    protected static string Captured(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
