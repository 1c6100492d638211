/*
 * Stores per-stage virus configuration as a Unity asset, where each entry holds a stage id, its
 * virus groups, a total virus count and per-wave counts. Lookups by stage id go through a
 * dictionary built from the serialized list on first use. UpdateConfigStageInfo only swaps the
 * list, so Deserialize has to run again afterwards for lookups to see the new entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ConfigStageInfo
{
    public int stageId;
    public List<VirusGroupStruct> list;
    public int virusTotalNum;
    public List<int> virusWaveNumList;

}
public class ConfigStage : ScriptableObject
{
    Dictionary<int, ConfigStageInfo> _dic;

    public List<ConfigStageInfo> listinfo = new List<ConfigStageInfo>();

    public void UpdateConfigStageInfo(List<ConfigStageInfo> _listinfo)
    {
        listinfo = _listinfo;
    }

    public void Deserialize()
    {
        _dic = new Dictionary<int, ConfigStageInfo>();
        if (listinfo != null)
        {
            foreach (ConfigStageInfo info in listinfo)
            {
                // A later entry with the same stageId overwrites an earlier one.
                _dic[info.stageId] = info;
            }
           
        }
    }

    public ConfigStageInfo GetConfigStageInfo(int stageId)
    {
        ConfigStageInfo info = null;
        if (_dic == null)
        {
            Deserialize();
        }
        // Returns null when no entry has this stage id.
        if (_dic.ContainsKey(stageId))
        {
            info = this._dic[stageId];
        }
        return info;
    }

    void CalculationVirusTotalNumByType()
    {
        int num = 0;
        for (int i = 0; i < listinfo.Count; i++)
        {
            List<VirusGroupStruct> virusGroup = listinfo[i].list;
            for (int j = 0; j < virusGroup.Count; j++)
            {
                List<int> virusIDList = virusGroup[j].viruslistid;
                for (int k = 0; k < virusIDList.Count; k++)
                {
                }
            }
        }
    }


}
