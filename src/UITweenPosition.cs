/*
 * Replays a position tween on every enable: the target snaps to from, then tweens linearly to to
 * over duration, shaped by animationCurve.
 */
using UnityEngine;

public class UITweenPosition : MonoBehaviour
{

    public AnimationCurve animationCurve;
    public Transform tweenTarget;
    public Vector3 from;
    public Vector3 to;
    public float duration = 0.2f;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before the first OnEnable, so the tween has a target.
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
        tweenTarget.localPosition = from;
        TweenPosition t = TweenPosition.Begin(tweenTarget.gameObject, duration, to, false);
        t.easeType = EaseType.linear;
        t.animationCurve = animationCurve;
    }
}
