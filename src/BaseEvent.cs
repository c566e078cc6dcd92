/*
 * Base payload for events, pairing a string type fixed at construction with an optional target
 * object that can be replaced later.
 */
using UnityEngine;

public class BaseEvent
{
    protected string _type;
    private object _evtObj;
    public BaseEvent(string type, object evtObj = null)
    {
        _type = type;
        _evtObj = evtObj;
    }

    public static string BASE_EVENT = "baseEvent";
    public object Target 
    {
        get { return _evtObj; }
        set { _evtObj = value; }
    }
    public string Type
    {
        get { return _type; }
    }
}
