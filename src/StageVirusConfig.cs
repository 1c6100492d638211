/*
 * Defines per-stage virus settings parsed from table rows, plus a config that indexes them by
 * stage number. Each row gives an index, a name, comma-separated virus group type ids, a speed
 * pair, a buff probability, a next-group condition and comma-separated buff group numbers. reset
 * fills the serialized list, initDict builds the lookup, and GetStageInfo and GetStageNum build it
 * on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

[Serializable]
public class VirusSpeedStruct
{
    public float speed;
    public float Interval;
}

[Serializable]
public class StageVirusInfo
{
    public int index;
    public string obName;
    public List<int> virusGroupTypeIDs;
    public VirusSpeedStruct virusSpeed;
    public float buffProbability;
    public int nextGroupCondition;
    public List<int> buffGroupNum;

    /// <summary>
    /// Floats are parsed with the invariant culture, so decimals must use a dot, whatever the
    /// device locale.
    /// </summary>
    public static StageVirusInfo Parse(List<string> list)
    {
        return new StageVirusInfo()
        {
            index = int.Parse(list[0]),
            obName = list[1],
            virusGroupTypeIDs = (Common.ParseCommaString(list[2])),
            virusSpeed = (ParseStringSpecial(list[3])),
            buffProbability = (float.Parse(list[4], CultureInfo.InvariantCulture)),
            nextGroupCondition = int.Parse(list[5]),
            buffGroupNum = (Common.ParseCommaString(list[6]))
        };
    }

    static VirusSpeedStruct ParseStringSpecial(string str)
    {
        VirusSpeedStruct t = new VirusSpeedStruct();
        // Splits on commas and spaces and drops empty pieces, so "1.5, 0.3" gives speed 1.5 and
        // Interval 0.3.
        string[] strs = str.Split(new char[] { ',' ,' '}, StringSplitOptions.RemoveEmptyEntries);
        // A wrong count is only logged: fewer than two parts then throws on indexing, and extra
        // parts are ignored.
        if (strs.Length != 2)
        {
            Debug.LogError("StageVirusConfig 表格_配置错误，请检查！ 错误: f_virusSpeed " );
        }
        t.speed = float.Parse(strs[0], CultureInfo.InvariantCulture);
        t.Interval = float.Parse(strs[1], CultureInfo.InvariantCulture);
        return t;
    }


}

public class StageVirusConfig : AbstractConfig
{
    Dictionary<int, StageVirusInfo> _dic;
    [SerializeField]
    List<StageVirusInfo> lists;
    public override void reset(List<List<string>> data)
    {
        if (lists == null)
        {
            lists = new List<StageVirusInfo>();
        }
        else
        {
            lists.Clear();
        }
        foreach (List<string> list in data)
        {
            lists.Add(StageVirusInfo.Parse(list));
        }
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, StageVirusInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (StageVirusInfo info in lists)
        {
            // Rows that share an index keep the last one.
            _dic[info.index] = info;
        }
    }

    public StageVirusInfo GetStageInfo(int sId)
    {
        StageVirusInfo t = null;
        if (_dic == null)
        {
            initDict();
        }
        if (_dic.ContainsKey(sId))
        {
            t = _dic[sId];
        }
        return t;
    }

    public int GetStageNum()
    {
        if (_dic == null)
        {
            initDict();
        }
        // Counts distinct indexes, so rows with a duplicate index count once.
        return _dic.Count;
	}
}
