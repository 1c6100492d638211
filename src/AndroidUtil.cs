/*
 * Wraps calls to a Java helper object, reached through a lazily created singleton, and catches and
 * logs every exception so callers never see a Java or binding failure. Calls that return a value
 * fall back to a default the caller passes in, so 0 means both failure and a real zero result.
 */
using System;

using UnityEngine;

public class AndroidUtil {

    private AndroidJavaClass util_class;
    private AndroidJavaObject util_object;

    private static AndroidUtil sInstance = null;
    public static AndroidUtil Instance {
        get {
            if (sInstance == null) {
                sInstance = new AndroidUtil();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// If the class lookup or the static Instance call fails, the error is only logged and the
    /// fields stay null. Later calls then throw inside their own try blocks and return their
    /// defaults.
    /// </summary>
    public AndroidUtil() {
        try {
            util_class = new AndroidJavaClass("com.util.UtilAPI");
            util_object = util_class.CallStatic<AndroidJavaObject>("Instance");
        } catch (System.Exception err) {
            Debugger.Log(err.Message);
        }
    }


    private T UtilStaticMethod<T>(T defaultValue, string method, params object[] args) {
        T ret = defaultValue;
        try {
            ret = util_class.CallStatic<T>(method, args);
        } catch (System.Exception err) {
            ret = defaultValue;
            Debugger.Log(err.Message);
        }
        return ret;
    }

    private T UtilMethod<T>(T defaultValue, string method, params object[] args) {
        T ret = defaultValue;
        try {
            ret = util_object.Call<T>(method, args);
        } catch (System.Exception err) {
            ret = defaultValue;
            Debugger.Log(err.Message + ", method:" + method);
        }
        return ret;
    }

    public void UtilMethodVoid(string method, params object[] args) {
        try {
            util_object.Call(method, args);
        } catch (System.Exception err) {
            Debugger.Log(err.Message + ", method:" + method);
        }
    }

    public void UtiMethodVoidNoParam(string method) {
        try {
            util_object.Call(method);
        } catch (System.Exception err) {
            Debugger.Log(err.Message + ", method:" + method);
        }
    }

    public bool HideAD() {
        // Any result other than 1, including the default 0 on failure, reads as false.
        return UtilMethod<int>(0, "HideAD") == 1;
    }

    public int OnExit() {
        Debug.LogError("ExitGame");
        int result = UtilMethod<int>(0, "ExitGame");
        return result;
    }

    public void OnVibrate(int millisecond) {
        // Vibration is skipped entirely when the sound settings have it turned off.
        if (!SoundManager.Instance.GetCurVibrateState()) {
            return;
        }
        UtilMethodVoid("Vibrate", millisecond);
    }

    public void sendAD(int adId) {
        // The int returned from Java is discarded.
        UtilMethod<int>(0, "sendAD", adId);
    }
}
