using UnityEngine;
using UnityEngine.UI;

public class BuffShow : MonoBehaviour
{
	public BuffType _type;

	public Image _fillImage;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		// The fill is the remaining buff time taken from the player. The icon hides itself once
		// the value reaches zero.
		_fillImage.fillAmount = Player.Instance.GetBuffTime (_type);
		if (_fillImage.fillAmount <= 0) {
			this.gameObject.SetActive (false);
		}
	}
}
