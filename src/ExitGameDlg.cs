using UnityEngine;

public class ExitGameDlg : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnSureHandle()
    {
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }

    public void OnCancleHandle()
    {
        this.gameObject.SetActive(false);
    }
}
