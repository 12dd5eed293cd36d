/// <summary>
/// A plain class of which the game has one, made when Instance is first read. The game's start
/// calls the Init methods that carry SingletonDataAttribute, phase by phase.
/// </summary>
public abstract class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    public virtual void InitEventListener()
    {
    }

    public virtual void InitLocalData()
    {
    }

    public virtual void InitNewHeroData()
    {
    }

    public virtual void InitClassData()
    {
    }
}
