using UnityEngine;

namespace IxdeZo
{
    /// <summary>
    /// The game's start object: the host creates it, and its Awake and Start set the game going.
    /// </summary>
    public class GameManager : MonoSingleton<GameManager>
    {
        /// <summary>
        /// The client's version, sent to the server with each refresh.
        /// </summary>
        public static int LocalVersionCode = 1;

        /// <summary>
        /// True once a hero has entered the game.
        /// </summary>
        public static bool IsGameStart;

        /// <summary>
        /// True while the hero is being reborn; the cached saves wait until it ends.
        /// </summary>
        public static bool IsReborning;

        /// <summary>
        /// Set when the game must not go on (a failed check of the server's answers).
        /// </summary>
        public static bool BlockGame;

        protected override void Awake()
        {
            base.Awake();
            Debug.Log("GameManager awake");
        }

        private void Start()
        {
            Debug.Log("GameManager start");
        }
    }
}
