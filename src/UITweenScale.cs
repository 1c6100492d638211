/*
 * Replays a scale tween on every enable: localScale snaps to from, then tweens to to over
 * duration.
 */
using UnityEngine;

public class UITweenScale : MonoBehaviour
{

    public AnimationCurve animationCurve;
    public Transform tweenTarget;
    public Vector3 from;
    public Vector3 to;
    public float duration = 0.2f;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before the first OnEnable, so the target is set when the tween starts.
        if (tweenTarget == null)
        {
            tweenTarget = this.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnEnable()
    {
        tweenTarget.localScale = from;
        TweenScale t = TweenScale.Begin(tweenTarget.gameObject, duration, to);
        t.easeType = EaseType.linear;
        t.animationCurve = animationCurve;
    }
}
