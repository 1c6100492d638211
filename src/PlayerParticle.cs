/*
 * Makes the particle system's start lifetime swing back and forth between _formLifeTime and
 * _toLifeTime while the object is active, one eased step per frame-length wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerParticle : MonoBehaviour 
{

    public float _formLifeTime;             //从哪个大小变化
    public float _toLifeTime;               //变化到哪个大小
    private ParticleSystem _ps;             //粒子系统

	void Awake ()
    {
        _ps = gameObject.GetComponent<ParticleSystem>();    //找到粒子系统
    }

    void Start ()
    {
        StartCoroutine(SizeChange(_formLifeTime));          //开启大小变化协程
	}

    private IEnumerator SizeChange(float _target) 
    {
        yield return null;
        while (Mathf.Abs(_ps.startLifetime - _target) > 0.01f)  //如果当前大小和目标大小差距大于0.01
        {
            // Each step closes 30% of the gap, so from 1 toward 2 the value goes 1.3, 1.51, 1.657,
            // and the loop ends once within 0.01 of the target.
            _ps.startLifetime = Mathf.Lerp(_ps.startLifetime, _target, 0.3f);   //为了可以使改变时具有动画效果进行差值计算
            yield return new WaitForSeconds(Time.deltaTime);
        }
        _ps.startLifetime = _target;                     //最后将大小设置为目标大小
        if (Mathf.Abs(_ps.startLifetime - _formLifeTime) < 0.05f)   //判断如果是由中变大则继续执行变大协程，反之
        {
            StartCoroutine(SizeChange(_toLifeTime));
        }
        else
        {
            StartCoroutine(SizeChange(_formLifeTime));
        }
    }

    void Update ()
    {
		
	}
}
