using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the bullet objects that make up one multi-shot group.
/// </summary>
public class groupBullet : MonoBehaviour
{

	public List<GameObject> bullets;



	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}


}
