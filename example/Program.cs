// The example host: builds the scene, boots it, then runs frames and takes typed commands from
// standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs "wait 1" first, so the booted scene gets 30 frames before any command is read. It then
    /// reads one command a line until input ends, a line reads "quit" after trimming, or the game
    /// sets Engine.quitRequested.
    /// </summary>
    public static void Main()
    {
        SceneBuilder.Build();
        Execute("wait 1");
        string line;
        // The flag is checked before each read, so a quit raised by the game ends the loop without
        // waiting for another line.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            Execute(line);
        }
    }

    static float Number(string s)
    {
        // Invariant culture, so "0.5" parses the same whatever the machine's locale is.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>wait SECONDS, press X Y, move X Y, release, key NAME, click OBJECT METHOD, show.</summary>
    public static void Execute(string line)
    {
        // Splits on spaces and tabs and drops empty pieces, so extra whitespace is harmless. A
        // blank line does nothing.
        string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        switch (a[0])
        {
            case "wait":
                // Runs 30 frames per second asked, rounded. For example, "wait 0.5" gives 15
                // frames, and a zero or negative value gives none. It stops early once the game
                // asks to quit.
                for (int i = (int)Math.Round(Number(a[1]) * 30); i > 0 && !Engine.quitRequested; i--)
                    Engine.Frame();
                break;
            case "press":
                Input.Press(new Vector3(Number(a[1]), Number(a[2]), 0));
                break;
            case "move":
                Input.Move(new Vector3(Number(a[1]), Number(a[2]), 0));
                break;
            case "release":
                Input.Release();
                break;
            case "key":
                // The key name is matched case-insensitively. One frame follows, so the game
                // handles the key before the next command.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                Engine.Frame();
                break;
            case "click":
                Click(a[1], a[2]);
                break;
            case "show":
                foreach (string text in Texts())
                    Console.WriteLine(text);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>A button press: the public method on the active object of that name.</summary>
    static void Click(string objectName, string method)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            Console.WriteLine("no active object " + objectName);
            return;
        }
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            // Only public instance methods with no parameters match. The first component in
            // GetComponents order that has one is invoked, and no other.
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (m != null)
            {
                try
                {
                    m.Invoke(mb, null);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the method is printed and does not stop the host.
                    Console.WriteLine(e.InnerException);
                }
                return;
            }
        }
        Console.WriteLine(objectName + " has no button " + method);
    }

    /// <summary>Each active Text: its path and its text.</summary>
    public static List<string> Texts()
    {
        var list = new List<string>();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            string path = t.gameObject.name;
            // Prepends each ancestor's name. For example, the main window's level text gives
            // "sceneStart/UIMgr/Main/_levelText: ...".
            for (Transform p = t.transform.parent; p != null; p = p.parent)
                path = p.gameObject.name + "/" + path;
            list.Add(path + ": " + t.text);
        }
        return list;
    }
}
