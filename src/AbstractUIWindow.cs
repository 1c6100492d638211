using UnityEngine;

/// <summary>
/// Base of windows, dialogs and tips: showing and hiding is switching the object on and off.
/// </summary>
public class AbstractUIWindow : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public GameObject getGameObject
    {
        get { return gameObject; }
    }
}
