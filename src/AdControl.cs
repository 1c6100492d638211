/*
 * Forwards ad requests by location ID to the Android layer and routes the "id,flag" result strings
 * that come back to listeners keyed by event code. Awake publishes the component as the static
 * Instance, so it must run before other code uses AdControl.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdControl : MonoBehaviour {
    public static bool isOppo;
    public static AdControl Instance = null;
    public Action<bool> revive;
    private EventDictionary<EventCode, bool> mEventDic;
    private Dictionary<int, Action<bool>> mAdDic = new Dictionary<int, Action<bool>>();

    public void Awake() {
        Instance = this;
    }

    public void Start() {
        Debug.Log("Start");
    }

    public void ShowAd(AdLocation location, Action<bool> callback = null) {
        Debug.LogError("AdLocation" + (int)location);
        AndroidUtil.Instance.sendAD((int)location);
    }

    public void HideAd() {
        AndroidUtil.Instance.UtiMethodVoidNoParam("HideAd");
    }

    /// <summary>
    /// The dictionary is created on first access, so listeners and Execute calls share one
    /// dictionary however early they touch it.
    /// </summary>
    public EventDictionary<EventCode, bool> eventDic {
        get {
            if (mEventDic == null) {
                mEventDic = EventDictionary<EventCode, bool>.Create();
            }
            return mEventDic;
        }
    }


    public void AndroidCallBack(string result) {
        // The string needs at least two comma-separated fields. Empty entries are dropped, so ",1"
        // leaves one field and reading the second throws. Only "1" counts as success, so "7,0" and
        // "7,true" both report failure.
        string[] strs = result.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        string cbID = strs[0];
        string issuccess = strs[1];
        int key = int.Parse(cbID);
        bool isSuccess = (issuccess == "1") ? true : false;
        Debug.LogError("AndroidCallBcak cbID " + cbID + "isSuccess  " + isSuccess);
        // A key that matches none of the four event codes is ignored.
        switch (key) {
            case (int)EventCode.DateGoldEarning:
                eventDic.Execute(EventCode.DateGoldEarning, isSuccess);
                break;
            case (int)EventCode.Revive:
                eventDic.Execute(EventCode.Revive, isSuccess);
                break;
            case (int)EventCode.ResultThirdAward:
                eventDic.Execute(EventCode.ResultThirdAward, isSuccess);
                break;
            case (int)EventCode.ResultLuckyTurnTable:
                eventDic.Execute(EventCode.ResultLuckyTurnTable, isSuccess);
                break;
        }

    }
}
