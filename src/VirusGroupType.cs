/*
 * Loads virus group rows, each a group id and a comma-separated list of virus type ids, and looks
 * groups up by id. reset parses rows into the serialized list, initDict indexes them by groupId,
 * and GetVirusGroupInfo builds the index on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class VirusGroupInfo
{
    public int groupId;
    public List<int> virusTypes;

    /// <summary>
    /// The first cell must be an integer and the second is split by Common.ParseCommaString.
    /// </summary>
    public static VirusGroupInfo Parse(List<string> list)
    {
        return new VirusGroupInfo()
        {
            groupId = int.Parse(list[0]),
            virusTypes = (Common.ParseCommaString(list[1]))
        };
    }
}

public class VirusGroupType : AbstractConfig
{
    Dictionary<int, VirusGroupInfo> _dic;
    [SerializeField]
    List<VirusGroupInfo> lists;
    public override void reset(List<List<string>> data)
    {
        if (lists == null)
        {
            lists = new List<VirusGroupInfo>();
        }
        else
        {
            lists.Clear();
        }
        foreach (List<string> list in data)
        {
            lists.Add(VirusGroupInfo.Parse(list));
        }
    }


    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, VirusGroupInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (VirusGroupInfo info in lists)
        {
            // Rows that share a groupId keep the last one.
            _dic[info.groupId] = info;
        }
    }

    public VirusGroupInfo GetVirusGroupInfo(int id)
    {
        VirusGroupInfo t = null;
        if (_dic == null)
        {
            // Built only when missing, so rows from a later reset need another initDict call.
            initDict();
        }
        if (_dic.ContainsKey(id))
        {
            t = _dic[id];
        }
        // Null when no group has this id.
        return t;
    }
}
