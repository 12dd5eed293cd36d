using UnityEngine;
using FensaVel;

namespace com.alriro.lib.core
{
    /// <summary>
    /// Contains a reference to a GameObject with it's cached IPoolableComponents.
    /// </summary>
    public struct PoolablePrefabData
    {
        /// <summary>
        /// GameObject
        /// </summary>
        public GameObject GO;
        /// <summary>
        /// IPoolableComponent array
        /// </summary>
        public IPoolableComponent[] PoolableComponents;
    }
}
