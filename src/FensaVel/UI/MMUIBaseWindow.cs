using System.Collections;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// The base of every window. MMUIManager calls LoadContent and OnInitialize once, when it makes
    /// the window, then InitEventListener and OnWindowOpen on each opening; on closing it calls
    /// OnWindowClose and RemoveEventListener, and hides the window.
    /// </summary>
    public class MMUIBaseWindow : MonoBehaviour
    {
        /// <summary>
        /// The panel on the window's root, which sets its depth among the open windows.
        /// </summary>
        public UIPanel Panel;

        public MMUIWindowInfo WindowInfo;

        public virtual void LoadContent()
        {
        }

        public virtual void OnInitialize()
        {
        }

        public virtual void InitEventListener()
        {
        }

        public virtual void RemoveEventListener()
        {
        }

        public virtual void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            WindowInfo = windowInfoData;
        }

        public virtual void OnWindowClose(Hashtable hash)
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
