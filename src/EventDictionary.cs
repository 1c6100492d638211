/*
 * Maps ids to multicast callbacks that take one parameter, so callers can subscribe, unsubscribe
 * and fire events by key. Instances come only from Create, because the constructor is private.
 * Each id keeps one combined delegate, and an id is dropped once its last handler is removed.
 */
using System;
using System.Collections.Generic;

public class EventDictionary<ID , Param>
{
    Dictionary<ID , Action<Param>> mBuffer;

    EventDictionary()
    {
        mBuffer = new Dictionary<ID , Action<Param>> ();
    }
    public static EventDictionary<ID , Param> Create()
    {
        return new EventDictionary<ID, Param>();
    }

	/// <summary>
	/// Null handlers are ignored, and adding the same handler twice makes it run twice per Execute.
	/// </summary>
	public void RegistEvent(ID id , Action<Param> act)
    {
        if (act == null)
        {
            return;
        }
        if (mBuffer.ContainsKey (id))
        {
            mBuffer [id] += act;
        }
        else
        {
            mBuffer.Add (id , act);
        }
    }
	public void RemoveEvent(ID id , Action<Param> act)
    {
        if (mBuffer.ContainsKey (id))
        {
            // Removing a handler that was never added leaves the delegate unchanged.
            mBuffer [id] -= act;
            if (mBuffer [id] == null)
            {
                mBuffer.Remove (id);
            }
        }
    }
    public void Clear(ID id)
    {
        if (mBuffer.ContainsKey (id) )
        {
            mBuffer.Remove (id);
        }
    }
    public void Clear()
    {
        mBuffer.Clear ();
    }
    
	public void Execute(ID id , Param p )
    {
		if (mBuffer.ContainsKey (id) ) 
		{
			mBuffer [id] (p);
        }
    }
    public void ExecuteAndRemove(ID id , Param p )
    {
		if (mBuffer.ContainsKey (id) ) 
		{
            // The entry is removed before invoking, so a handler that registers again under this
            // id is kept for the next call.
            var act = mBuffer [id];
            mBuffer.Remove (id);
            act (p);
        }
    }
    /// <summary>
    /// Replaces every handler for the id with this one.
    /// </summary>
    public void RegistEventSingle(ID id , Action<Param> act)
    {
        if (mBuffer.ContainsKey (id))
        {
            mBuffer [id] = act;
        }
        else
        {
            mBuffer.Add (id , act);
        }
    }


}
