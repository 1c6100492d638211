/*
 * Tip window that loads tip prefabs from Resources under prefab/UI/ and stores a parameter object,
 * raising onParamChange to any subscribers each time SetParam is called.
 */
using System;
using UnityEngine;

public class NewUITip : AbstractUIWindow
{
    [SerializeField]
    public UITipId tip;
    private static readonly string folder = "prefab/UI/";

    public static GameObject GetPrefable(string path)
    {
        // The path is appended to "prefab/UI/"; for example, "Tip" loads "prefab/UI/Tip".
        return Resources.Load<GameObject>(folder + path);
    }

    public Params.Params mParam;
    //创建事件, 修改成自定义参数
    public event System.Action<Params.Params> onParamChange;

    public void SetParam(Params.Params param)
    {
        // The value is stored before the event fires, so handlers and later readers of mParam see
        // the same object.
        mParam = param;
        if (onParamChange != null)
        {
            onParamChange(mParam);
        }
    }
}
