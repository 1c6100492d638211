/*
 * Tip body that shows a diamond reward count from the integer in the parameter passed to the
 * sibling NewUITip's SetParam. It subscribes to onParamChange only while enabled and closes itself
 * from its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageTip : MonoBehaviour
{
    [Header("奖励钻石数量")]
    public Text _jewelText;

    private NewUITip tip;

    void Awake()
    {
        // Requires a NewUITip on the same GameObject; OnEnable uses it to subscribe.
        tip = GetComponent<NewUITip>();
    }

    void UpDataInfo(Params.Params param)
    {
        // A null parameter leaves the previous text unchanged.
        if (param == null)
        {
            return;
        }
        
        Debug.LogError("GetInt  " + param.GetInt());
        _jewelText.text = "获得" + param.GetInt() + "钻石！";
        
    }

    void Start()
    {

    }
    void OnEnable()
    {
        tip.onParamChange += cb_updateParam;
    }
    void OnDisable()
    {
        tip.onParamChange -= cb_updateParam;
    }

    void Update()
    {

    }

    private void cb_updateParam(Params.Params p)
    {
        UpDataInfo(p);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void HandleOnClick()
    {
        this.gameObject.SetActive(false);
    }


}
