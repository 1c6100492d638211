/*
 * Lazily created shared object that tries to pay a price in gold and reports success or failure to
 * a callback.
 */
using System;

public class ExpendMgr
{
    private static ExpendMgr _instance;
    public static ExpendMgr Instance { 
        get
        {
            if (_instance == null)
                _instance = new ExpendMgr();
            return _instance;
        }
    }

    public void Buy(int price, Action<bool> cb)
    {
        // The callback is invoked at once with the spend result.
        bool ret = GoldMgr.Instance.SpendGold(price);
        if (ret)
        {
            cb(true);
        }
        else
        {
            cb(false);
        }
    }
}
