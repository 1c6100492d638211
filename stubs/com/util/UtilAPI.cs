// Stand-in for the game's Android plug-in (ads, vibration, exit): prints what it would do, and
// answers a rewarded ad at once as watched, through UnitySendMessage to the object "AdControl".
using UnityEngine;

namespace com.util
{
    public class UtilAPI
    {
        private static UtilAPI sInstance;

        public static UtilAPI Instance()
        {
            if (sInstance == null)
                sInstance = new UtilAPI();
            return sInstance;
        }

        /// <summary>0: ads are shown.</summary>
        public int HideAD()
        {
            return 0;
        }

        /// <summary>0: not handled natively, so the game shows its own exit dialog.</summary>
        public int ExitGame()
        {
            return 0;
        }

        public void Vibrate(int millisecond)
        {
            Debug.Log("vibrate " + millisecond + " ms");
        }

        public void HideAd()
        {
            Debug.Log("ad hidden");
        }

        /// <summary>Ids 1 to 4 are the rewarded ones.</summary>
        public int sendAD(int id)
        {
            Debug.Log("ad " + id + " shown");
            if (id >= 1 && id <= 4)
                UnitySendMessage("AdControl", "AndroidCallBack", id + ",1");
            return 0;
        }

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null)
                go.SendMessage(methodName, message);
        }
    }
}
