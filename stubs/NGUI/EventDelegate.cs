// Stand-in for NGUI's EventDelegate: a callback kept in a widget's event list.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback call) { _callback = call; }

    public void Execute() { if (_callback != null) _callback(); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.Execute();
    }
}
