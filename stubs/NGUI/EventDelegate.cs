// Stand-in for NGUI's EventDelegate: a callback kept in a widget's event list, either set in code or,
// as a view sets it, a target behaviour and the name of its public method.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [NonSerialized]
    private readonly Callback _callback;

    [SerializeField]
    private MonoBehaviour mTarget;

    [SerializeField]
    private string mMethodName;

    public EventDelegate() { }

    public EventDelegate(Callback call) { _callback = call; }

    public void Execute()
    {
        if (_callback != null) _callback();
        else if (mTarget != null) mTarget.GetType().GetMethod(mMethodName, Type.EmptyTypes).Invoke(mTarget, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.Execute();
    }
}
