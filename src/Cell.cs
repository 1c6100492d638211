using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the blink highlight object and the multiplier label for one cell.
/// </summary>
public class Cell : MonoBehaviour
{
	public GameObject blink;
	public Text multipleText;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
}
