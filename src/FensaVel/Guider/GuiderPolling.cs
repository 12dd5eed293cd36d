using System;
using UnityEngine;

namespace FensaVel.Guider
{
    /// <summary>
    /// Waits, frame by frame, until the window's guider logic is ready, then runs the action once and
    /// removes itself.
    /// </summary>
    public class GuiderPolling : MonoBehaviour
    {
        private IGuiderLogic _logic;
        private Action _onReady;

        public void StartPolling(IGuiderLogic logic, Action onReady)
        {
            _logic = logic;
            _onReady = onReady;
        }

        private void Update()
        {
            if (_logic != null && _logic.IsReadyForGuider)
            {
                _logic = null;
                _onReady();
                Destroy(gameObject);
            }
        }
    }
}
