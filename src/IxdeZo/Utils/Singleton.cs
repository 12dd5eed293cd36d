namespace IxdeZo.Utils
{
    /// <summary>
    /// The game's Singleton under the name that some callers use: it derives from the global one, so
    /// IxdeZo.Utils.Singleton&lt;T&gt;.Instance and T.Instance reach the same object.
    /// </summary>
    public abstract class Singleton<T> : global::Singleton<T> where T : class, new()
    {
    }
}
