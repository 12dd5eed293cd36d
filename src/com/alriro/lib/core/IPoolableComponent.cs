namespace com.alriro.lib.core
{
    /// <summary>
    /// Objects are reused, so Despawned must undo what Spawned sets up.
    /// </summary>
    public interface IPoolableComponent
    {
        /// <summary>
        /// Reset the values after it is respawned
        /// </summary>
        void Spawned();

        /// <summary>
        /// Sets the values to default before object is despawned
        /// </summary>
        void Despawned();
    }
}
