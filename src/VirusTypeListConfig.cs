/*
 * Unity asset that lists virus prefabs and finds them by object name through a dictionary built in
 * Deserialize.
 */
using System.Collections.Generic;
using UnityEngine;


    public class VirusTypeListConfig : ScriptableObject
    {
        [Header("病毒预设资源")]
        public List<GameObject> modeList;
        public Dictionary<string, GameObject> _dicMode;
        public void Deserialize()
        {
            _dicMode = new Dictionary<string, GameObject>();
            if (modeList != null)
            {
                foreach (GameObject s in modeList)
                {
                    // Empty or destroyed slots are skipped, and prefabs that share a name keep the
                    // last.
                    if (!s) continue;
                    _dicMode[s.name] = s;
                }
            }
        }



        public GameObject GetVirusMode(string name)
        {
            GameObject t = null;
            // Deserialize must run first, since _dicMode is null until then; a missing name is
            // logged and returns null.
            _dicMode.TryGetValue(name, out t);
            if (!t)
            {
                UnityEngine.Debugger.LogError("Cannot find image with name " + name);
                return null;
            }
            return t;
        }
    }
