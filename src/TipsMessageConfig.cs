/*
 * Keeps the first cell of each table row as a tip message and returns a random one on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipsMessageConfig : AbstractConfig
{
    [SerializeField]
    List<string> list;
    public override void reset(List<List<string>> data)
    {
        list = new List<string>();
        foreach (List<string> tmpList in data)
        {
            list.Add(tmpList[0]);
        }
    }

    public string GetMsg()
    {
        int count = list.Count;
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to count-1;
        // an empty list throws.
        int index =Random.Range(0,count);
        return list[index];
    }

    public override void generalList()
    {
    }

    public override void initDict()
    {
    }
}
