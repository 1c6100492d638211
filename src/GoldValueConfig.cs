/*
 * Loads gold value rows from table data and looks them up by index. reset parses each row of
 * strings into the serialized list, initDict indexes that list into a dictionary, and
 * GetGoldValueInfo builds the dictionary on its first call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class GoldValueInfo
{
    public int index;
    public int intialNum;
    public int goldAdd;
    public int expendIntialNum;
    public int expendGoldAdd;

    /// <summary>
    /// Expects at least five integer cells in column order; int.Parse throws on a non-numeric cell,
    /// and a short row throws on indexing.
    /// </summary>
    public static GoldValueInfo Parse(List<string> list)
    {
        return new GoldValueInfo()
        {
            index = int.Parse(list[0]),
            intialNum = int.Parse(list[1]),
            goldAdd = int.Parse(list[2]),
            expendIntialNum = int.Parse(list[3]),
            expendGoldAdd = int.Parse(list[4])
        };
    }
}

public class GoldValueConfig : AbstractConfig
{
    Dictionary<int, GoldValueInfo> _dic;
    [SerializeField]
    List<GoldValueInfo> lists;
    public override void reset(List<List<string>> data)
    {
        if (lists == null)
        {
            lists = new List<GoldValueInfo>();
        }
        else
        {
            lists.Clear();
        }
        foreach (List<string> list in data)
        {
            lists.Add(GoldValueInfo.Parse(list));
        }
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, GoldValueInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (GoldValueInfo info in lists)
        {
            // Rows that share an index keep the last one.
            _dic[info.index] = info;
        }
    }

    public GoldValueInfo GetGoldValueInfo(int sId)
    {
        GoldValueInfo t = null;
        // Built only when missing, so after a later reset initDict must be called before lookups
        // see the new rows.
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
