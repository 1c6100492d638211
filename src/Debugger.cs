namespace UnityEngine
{
    /// <summary>
    /// The game's log wrapper over Debug.
    /// </summary>
    public class Debugger
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
