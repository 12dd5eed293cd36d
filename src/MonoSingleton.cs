using UnityEngine;

/// <summary>
/// A behaviour of which the game has one. Instance finds the one in the scene, or makes one on an
/// object of its own; OnInit runs once, when the instance is first taken.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                var found = FindObjectOfType<T>();
                if (found == null)
                {
                    found = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                found.Take();
            }
            return _instance;
        }
    }

    private void Take()
    {
        if (_instance == (T)this)
        {
            return;
        }
        _instance = (T)this;
        DontDestroyOnLoad(gameObject);
        OnInit();
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            Take();
        }
    }

    protected virtual void OnInit()
    {
    }
}
