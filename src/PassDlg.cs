using UnityEngine;

public class PassDlg : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Advances the level, then refreshes the play window so it shows the new level before the
    /// dialog closes.
    /// </summary>
    public void Btn_OnPassLevelClick()
    {
        Debug.LogError("下一关............");
        GameMgr.Instance.EnterNextLevel();
        PlayWindow.Instance.Refresh();
        gameObject.SetActive(false);
    }

    public void Btn_BackMainWindow()
    {
        // Resets the player to home state before switching to the main window.
        Player.Instance.HomeWindowState();
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
        gameObject.SetActive(false);
    }
}
