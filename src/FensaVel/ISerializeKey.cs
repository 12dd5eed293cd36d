namespace FensaVel
{
    /// <summary>
    /// Implementers supply their own string key for serialization.
    /// </summary>
    public interface ISerializeKey
    {
        /// <summary>
        /// 序列化key
        /// </summary>
        string key { get; }
    }
}
