using UnityEngine;

/// <summary>
/// 根窗口
/// </summary>
public class NewUIWindow : AbstractUIWindow
{
    [SerializeField]
    public UIWindowID window;
    private static readonly string folder = "prefab/UI/";

    /// <summary>
    /// Instantiates the window prefab at prefab/UI/path inside Resources and mounts it under its
    /// id.
    /// </summary>
    public static NewUIWindow Create(string path)
    {
        GameObject go = Instantiate(Resources.Load<GameObject>(folder + path));
        NewUIWindow w = go.GetComponent<NewUIWindow>();
        UIWindowMount.Mount(w.window, w);
        return w;
    }
}
