using UnityEngine;

namespace com.alriro.lib.core
{
    /// <summary>
    /// Coroutines can only be started from a MonoBehaviour, so implementers must supply one.
    /// </summary>
    public interface IStateMachine
    {
        /// <summary>
        /// Owner MonoBehaviour to use with StartCoroutine.
        /// </summary>
        MonoBehaviour Component { get; }
        /// <summary>
        /// Cached StateMapping of current State. Used to avoid GetStateMapping method calls, while State is not changed.
        /// </summary>
        StateMapping CurrentStateMap { get; }

    }
}
