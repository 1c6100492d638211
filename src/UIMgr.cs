/*
 * Central UI switchboard reached through the static Instance. Start copies the inspector arrays of
 * windows, tips and dialogs into dictionaries keyed by each entry's own id, then opens Main;
 * ChangeWindow, ShowDlg or ShowTip called before that find empty dictionaries. Each frame it also
 * watches Back and Escape to show the quit ad and then either only log or open the ExitGame
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Params;

public class UIMgr : MonoBehaviour
{
    [Header("Winow列表")]
    public NewUIWindow[] uiWindows;
    [Header("tip列表")]
    public NewUITip[] uiTips;
    [Header("dlg列表")]
    public NewUIDlg[] uiDlgs;

    public UIWindowID _curWondow;

    public static readonly string Key_LuckyAwardTimes = "Key_LuckyAwardTimes";

    public static UIMgr Instance;


    private Dictionary<UIWindowID, NewUIWindow> _dicWindow = new Dictionary<UIWindowID, NewUIWindow>();
    private Dictionary<UITipId, NewUITip> _dicTip = new Dictionary<UITipId, NewUITip>();
    private Dictionary<UIDlgId, NewUIDlg> _dicDlg = new Dictionary<UIDlgId, NewUIDlg>();

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        InitData();
        ChangeWindow(UIWindowID.Main);

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            AdControl.Instance.ShowAd(AdLocation.Quit, null);

            Debug.LogError("Input.GetKeyDown(KeyCode.Backspace)");

            // When OnExit returns 1 only a log is written; any other value opens the in-game
            // ExitGame dialog.
            if (AndroidUtil.Instance.OnExit() == 1)
            {
                Debug.LogError("走安卓的退出....");
            }
            else
            {
                Instance.ShowDlg(UIDlgId.ExitGame);
            }

        }

    }




    void InitData()
    {
        //==============================================================================
        for (int i = 0; i < uiWindows.Length; i++)
        {
            NewUIWindow tmp = uiWindows[i];
            UIWindowID id = tmp.window;
            // If two entries share an id the first in the array is kept; the out value is
            // discarded.
            if (!_dicWindow.TryGetValue(id, out tmp))
            {
                _dicWindow[id] = uiWindows[i];
            }
        }
        //==============================================================================
        for (int i = 0; i < uiTips.Length; i++)
        {
            NewUITip tmp = uiTips[i];
            UITipId id = tmp.tip;
            if (!_dicTip.TryGetValue(id, out tmp))
            {
                _dicTip[id] = uiTips[i];
            }
        }
        //==============================================================================
        for (int i = 0; i < uiDlgs.Length; i++)
        {
            NewUIDlg tmp = uiDlgs[i];
            UIDlgId id = tmp.dlg;
            if (!_dicDlg.TryGetValue(id, out tmp))
            {
                _dicDlg[id] = uiDlgs[i];
            }
        }
        //==============================================================================
    }
    public void ChangeWindow(UIWindowID id)
    {
        _curWondow = id;

        // Every registered window but the target is hidden; an id with no entry hides them all
        // while still being recorded as current.
        foreach (var kv in _dicWindow.Keys)
        {
            if (id == kv)
            {
                _dicWindow[kv].Show();
            }
            else
            {
                _dicWindow[kv].Hide();
            }
        }
    }
    public void ShowDlg(UIDlgId id)
    {
        // Throws KeyNotFoundException for an id with no dialog in uiDlgs; ShowTip behaves the same
        // for tips.
        _dicDlg[id].Show();
    }

    public void ShowTip(UITipId id, Params.Params p = null)
    {
        _dicTip[id].Show();
        // The parameter is passed after Show; null is allowed by the default.
        _dicTip[id].GetComponent<NewUITip>().SetParam(p);
    }
}
