/*
 * Loads level-up rows from table data and looks them up by index. Each row gives initial gold, an
 * initial gold percent, a gold add percent, a level span and two totals. reset parses the rows
 * into the serialized list, initDict indexes them, and GetLevelUpInfo builds the index on its
 * first call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LevelUpInfo
{
    public int index;
    public int initialGold;
    public int initialGoldPercent;
    public int goldAddPercent;
    public int levelSpan;
    public int totalInitialGold;
    public int totalLevelAdd;

    /// <summary>
    /// Expects at least seven integer cells in column order; a non-numeric cell or a short row
    /// throws.
    /// </summary>
    public static LevelUpInfo Parse(List<string> list)
    {
        return new LevelUpInfo()
        {
            index = int.Parse(list[0]),
            initialGold = int.Parse(list[1]),
            initialGoldPercent = int.Parse(list[2]),
            goldAddPercent = int.Parse(list[3]),
            levelSpan = int.Parse(list[4]),
            totalInitialGold = int.Parse(list[5]),
            totalLevelAdd = int.Parse(list[6])
        };
    }
}

public class LevelUpConfig : AbstractConfig
{
    Dictionary<int, LevelUpInfo> _dic;
    [SerializeField]
    List<LevelUpInfo> lists;
    public override void reset(List<List<string>> data)
    {
        if (lists == null)
        {
            lists = new List<LevelUpInfo>();
        }
        else
        {
            lists.Clear();
        }
        foreach (List<string> list in data)
        {
            lists.Add(LevelUpInfo.Parse(list));
        }
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, LevelUpInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (LevelUpInfo info in lists)
        {
            // Rows that share an index keep the last one.
            _dic[info.index] = info;
        }
    }

    public LevelUpInfo GetLevelUpInfo(int sId)
    {
        LevelUpInfo t = null;
        // Built only when missing, so rows from a later reset appear only after initDict is called
        // again.
        if (_dic == null)
        {
            initDict();
        }
        if (_dic.ContainsKey(sId))
        {
            t = _dic[sId];
        }
        // Null when no row has this index.
        return t;
    }
}
