using UnityEngine;

public class PauseDlg : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only hides the dialog's GameObject; nothing else happens here.
    /// </summary>
    public void ClickHandle()
    {
        this.gameObject.SetActive(false);
    }
}
