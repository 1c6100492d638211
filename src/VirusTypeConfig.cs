/*
 * Loads virus type rows, each with an index, an object name, a description and a number, and looks
 * them up by index. reset parses rows into the serialized list, initDict indexes them, and
 * GetVirusTypeInfo builds the index on its first call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VirusTypeInfo
{
    public int index;
    public string obName;
    public string dec;
    public int num;

    /// <summary>
    /// Expects at least four cells, with the first and fourth parsed as integers; a short row or a
    /// non-numeric cell throws.
    /// </summary>
    public static VirusTypeInfo Parse(List<string> list)
    {
        return new VirusTypeInfo()
        {
            index = int.Parse(list[0]),
            obName = list[1],
            dec = list[2],
            num = (int.Parse(list[3]))
        };
    }
}

public class VirusTypeConfig : AbstractConfig
{
    Dictionary<int, VirusTypeInfo> _dic;
    [SerializeField]
    List<VirusTypeInfo> lists;
    public override void reset(List<List<string>> data)
    {
        if (lists == null)
        {
            lists = new List<VirusTypeInfo>();
        }
        else
        {
            lists.Clear();
        }
        foreach (List<string> list in data)
        {
            lists.Add(VirusTypeInfo.Parse(list));
        }
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, VirusTypeInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (VirusTypeInfo info in lists)
        {
            // Rows that share an index keep the last one.
            _dic[info.index] = info;
        }
    }

    public VirusTypeInfo GetVirusTypeInfo(int sId)
    {
        VirusTypeInfo t = null;
        if (_dic == null)
        {
            // Built only when missing, so a later reset needs initDict again.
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
