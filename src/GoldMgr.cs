using UnityEngine;

/// <summary>
/// Lazily created singleton that holds the player's coins; every change is saved to PlayerPrefs.
/// </summary>
public class GoldMgr
{
    private readonly string Key_Gold = "Key_Gold";
    private static GoldMgr _instance;
    private int _coin;

    public GoldMgr()
    {
    }

    public static GoldMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoldMgr();
            }
            return _instance;
        }
    }

    public void Init()
    {
        _coin = PlayerPrefs.GetInt(Key_Gold, 0);
    }

    public int GetCoin
    {
        get
        {
            return _coin;
        }
    }

    public void AddGold(int num)
    {
        _coin += num;
        PlayerPrefs.SetInt(Key_Gold, _coin);
    }

    /// <summary>
    /// Pays and saves when there is enough; otherwise changes nothing and returns false.
    /// </summary>
    public bool SpendGold(int num)
    {
        if (_coin < num)
        {
            return false;
        }
        _coin -= num;
        PlayerPrefs.SetInt(Key_Gold, _coin);
        return true;
    }
}
