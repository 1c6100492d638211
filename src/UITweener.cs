using UnityEngine;

/// <summary>
/// Base of the tweens: each frame the curve is applied to the elapsed fraction of duration, and
/// the tween rests once the fraction reaches 1.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public float duration = 1f;
    public EaseType easeType = EaseType.linear;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

    private float mFactor = 1f;

    protected void Restart()
    {
        mFactor = 0f;
        OnUpdate(animationCurve.Evaluate(0f));
    }

    void Update()
    {
        if (mFactor >= 1f)
        {
            return;
        }
        mFactor = (duration > 0f) ? Mathf.Min(mFactor + Time.deltaTime / duration, 1f) : 1f;
        OnUpdate(animationCurve.Evaluate(mFactor));
    }

    protected abstract void OnUpdate(float factor);
}

/// <summary>
/// Tweens the local scale.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        t.from = go.transform.localScale;
        t.to = scale;
        t.duration = duration;
        t.Restart();
        return t;
    }
}

/// <summary>
/// Tweens the position, in world space or local to the parent.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    protected override void OnUpdate(float factor)
    {
        Vector3 pos = from + (to - from) * factor;
        if (worldSpace)
        {
            transform.position = pos;
        }
        else
        {
            transform.localPosition = pos;
        }
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition t = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        t.worldSpace = worldSpace;
        t.from = worldSpace ? go.transform.position : go.transform.localPosition;
        t.to = pos;
        t.duration = duration;
        t.Restart();
        return t;
    }
}
