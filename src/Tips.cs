using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
	public Text tipsText;
    private TipsMessageConfig _TipsMessageConfig;

	/// <summary> Use this for initialization </summary>
    void Awake()
    {
        // The config is cached in Awake, so Launch.Instance must exist before this object wakes.
        _TipsMessageConfig = Launch.Instance._TipsMessageConfig;
    }
    void OnEnable() 
    {
        // A new tip is picked each time the panel is enabled.
        tipsText.text = _TipsMessageConfig.GetMsg();
    }
	void Start () 
	{
	}
	
	/// <summary> Update is called once per frame </summary>
	void Update () 
	{
	}
}
