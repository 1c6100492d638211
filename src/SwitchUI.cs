/*
 * Two-state toggle graphic: the background sprite and the knob's x position (+35.6 on, -35.6 off)
 * show isOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchUI : MonoBehaviour {

    public Image _bgImage;
    public Image _buttenImage;

    public Sprite openBgSp;
    public Sprite offBgSp;

    private bool isOpen = true;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnEnable()
    {
        
    }


    /// <summary>
    /// Flips the stored state, redraws it and then runs cb, which may be null.
    /// </summary>
    public void OnHandleClick(System.Action cb)
    {
        isOpen = !isOpen;
        ChangeSwitchState(isOpen, cb);
    }

    /// <summary>
    /// Sets and draws the state without running any callback.
    /// </summary>
    public void InitData(bool flag)
    {
        isOpen = flag;
        if (flag)
        {
            _bgImage.sprite = openBgSp;
            _buttenImage.transform.localPosition = new Vector3(35.6f,0,0);
        }
        else
        {
            _bgImage.sprite = offBgSp;
            _buttenImage.transform.localPosition = new Vector3(-35.6f, 0, 0);
        }
    }

    private void ChangeSwitchState(bool flag,System.Action cb)
    {
        if (flag)
        {
            _bgImage.sprite = openBgSp;
            _buttenImage.transform.localPosition = new Vector3(35.6f, 0, 0);
        }
        else
        {
            _bgImage.sprite = offBgSp;
            _buttenImage.transform.localPosition = new Vector3(-35.6f, 0, 0);
        }

        // The callback runs after the graphics change, so it sees the switch already in its new
        // look.
        if (cb != null)
        {
              cb();
        }
        
    }
}
