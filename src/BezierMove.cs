/*
 * Moves the object along a quadratic Bézier curve from `from` through the control point `skewing`
 * to `to`. Awake samples the curve into pointCount+1 points. The Start coroutine then moves the
 * local position forward one sampled point each time the accumulated timer exceeds
 * time/pointCount. OnDrawGizmos rebuilds the same list to draw the path in yellow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 贝塞尔曲线运动  二阶贝塞尔曲线
/// </summary>
public class BezierMove : MonoBehaviour
{

	[Header ("二阶贝塞尔曲线运动")]
	[Header ("起点")]
	public Vector3 from;
	[Header ("目标点")]
	public Vector3 to;
	[Header ("偏移点")]
	public Vector3 skewing;

	[Header ("运动总时长")]
	[Range (0, 10)]
	public float time;

	List<Vector3> linePointList;

	float _curTimer;

	[Header ("曲线上点的个数")]
	[Range (1, 10000)]
	public int pointCount = 1000;


	int lineItem = 1;
	void Awake ()
	{
		InitData ();
	}

	IEnumerator Start ()
	{
		while (lineItem < linePointList.Count) {
			_curTimer += Time.deltaTime;
			if (_curTimer > time / pointCount) {
				_curTimer = 0;
				// A Lerp factor of 1 returns the second argument, so the object jumps straight to
				// linePointList[lineItem].
				transform.localPosition = Vector3.Lerp (linePointList [lineItem - 1], linePointList [lineItem], 1);
				lineItem++;
			}
			yield return new WaitForSeconds (Time.deltaTime);
		}

		if (lineItem >= linePointList.Count) {
			lineItem = 1;
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Blends linearly twice and then blends the two results. For example, t=0.5 gives 0.25*from +
	/// 0.5*skewing + 0.25*to.
	/// </summary>
	Vector3 Bezier (Vector3 from, Vector3 skewing, Vector3 to, float t)
	{
		Vector3 line1 = (1 - t) * from + t * skewing;
		Vector3 line2 = (1 - t) * skewing + t * to;
		Vector3 line3 = (1 - t) * line1 + t * line2;
		return line3;
	}

	void InitData ()
	{
		linePointList = new List<Vector3> ();
		// The loop runs pointCount+1 times so that t reaches exactly 1 and the last point equals
		// `to`. With pointCount 1000, t steps by 0.001.
		for (int i = 0; i < pointCount + 1; i++) {
			var tempValue = Bezier (from, skewing, to, (float)i / pointCount);
			linePointList.Add (tempValue);
		}
	}

	public void OnDrawGizmos ()
	{
		InitData ();
		Gizmos.color = Color.yellow;
		for (int i = 0; i < linePointList.Count - 1; i++) {
			Debug.DrawLine (linePointList [i], linePointList [i + 1], Color.yellow);
		}
	}
}
