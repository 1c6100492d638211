using UnityEngine;


/// <summary>
/// 根对话框
/// </summary>
public class NewUIDlg : AbstractUIWindow
{
    [SerializeField]
    public UIDlgId dlg;

}
