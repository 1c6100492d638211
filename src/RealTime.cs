using UnityEngine;

/// <summary>
/// Time that Time.timeScale does not change.
/// </summary>
public class RealTime
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }

    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
