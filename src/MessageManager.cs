using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;

/// <summary>
/// The game's event bus: listeners register for a channel ("Data", "Adventure" ...) and each event
/// cast on it reaches them in the order they registered.
/// </summary>
public class MessageManager : Singleton<MessageManager>
{
    private readonly Dictionary<string, List<MessageDelegate>> _listeners = new Dictionary<string, List<MessageDelegate>>();

    public void AddListener(MessageDelegate handler, string type)
    {
        List<MessageDelegate> list;
        if (!_listeners.TryGetValue(type, out list))
        {
            list = new List<MessageDelegate>();
            _listeners.Add(type, list);
        }
        list.Add(handler);
    }

    public void RemoveListener(MessageDelegate handler, string type)
    {
        List<MessageDelegate> list;
        if (_listeners.TryGetValue(type, out list))
        {
            list.Remove(handler);
        }
    }

    public void CastEvent(string type, string key)
    {
        CastEvent(type, key, new Hashtable());
    }

    /// <summary>
    /// A value change: the listeners find the two values under "oldValue" and "newValue".
    /// </summary>
    public void CastEvent(string type, object oldValue, object newValue, string key)
    {
        var hash = new Hashtable();
        hash["oldValue"] = oldValue;
        hash["newValue"] = newValue;
        CastEvent(type, key, hash);
    }

    public void CastEvent(string type, string key, Hashtable hash)
    {
        List<MessageDelegate> list;
        if (_listeners.TryGetValue(type, out list))
        {
            foreach (var handler in list.ToArray())
            {
                handler(key, hash);
            }
        }
    }
}
