/// <summary>
/// Lazily created shared instance holding one read-only setting, a maximum group bullet level that
/// starts at 200 and has no setter.
/// </summary>
public class AttributesConfig 
{
    public static AttributesConfig _instance;
    private int _maxGroupBulletNumLevel = 200;

    /// <summary>
    /// Created on first read; every later read returns that same object.
    /// </summary>
    public static AttributesConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AttributesConfig();
            }
            return _instance;
        }
    }

    public void InitData()
    {
    }

    public int MaxGroupBulletNumLevel
    {
        get
        {
            return _maxGroupBulletNumLevel;
        }
    }
}
