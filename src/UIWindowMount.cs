/*
 * Parents UI windows under this object and switches between them by id. Awake stores the instance
 * the static Mount and ChangeWindows use. MountWindow logs and ignores a second window for an id,
 * otherwise reparents it and resets its local transform. ChangeWindows creates an unmounted window
 * from its path, then shows that id and hides every other mounted window.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIWindowMount : AbstractUIWindow
{
    static UIWindowMount _instance;

    Dictionary<UIWindowID, NewUIWindow> mWindows;
    Dictionary<UIWindowID, string> mWindowsPath;
    public UIWindowMount()
    {
        mWindows = new Dictionary<UIWindowID, NewUIWindow>();

        mWindowsPath = new Dictionary<UIWindowID, string>()
        {
            { UIWindowID.Main, "MainWindow" }
        };
    }

    void Awake()
    {
        _instance = this;
    }

    public static void Mount(UIWindowID s, NewUIWindow w)
    {
        // Uses the static _instance, set when the mount wakes.
        _instance.MountWindow(s, w);
    }

    public void MountWindow(UIWindowID s, NewUIWindow w)
    {
        if (mWindows.ContainsKey(s))
        {
            Debug.LogError(s + "is mount");
            return;
        }
        mWindows.Add(s, w);

        w.getGameObject.transform.SetParent(transform);

        resetPos(w.getGameObject.transform);
    }

    public static void ChangeWindows(UIWindowID id, string name)
    {
        if (!_instance.mWindows.ContainsKey(id))
        {
            // Only Main has a path, so any other unmounted id throws KeyNotFoundException here.
            NewUIWindow.Create(_instance.mWindowsPath[id]);
        }

        _instance.changeWindow(id);
    }
    void changeWindow(UIWindowID id)
    {
        foreach (var kv in mWindows)
        {
            NewUIWindow w = kv.Value;
            if (kv.Key == id)
            {
                w.Show();
            }
            else
            {
                w.Hide();
            }
        }
    }
    void resetPos(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localEulerAngles = Vector3.zero;
    }
}
