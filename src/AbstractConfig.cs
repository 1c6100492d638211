using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Config asset filled from table rows: reset takes the rows, initDict builds the lookups.
/// </summary>
public abstract class AbstractConfig : ScriptableObject
{
    public abstract void reset(List<List<string>> data);

    public abstract void generalList();

    public abstract void initDict();
}
