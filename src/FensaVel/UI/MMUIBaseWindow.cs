using System.Collections;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// The base of every window. MMUIManager calls LoadContent and OnInitialize once, when it makes
    /// the window, then InitEventListener and OnWindowOpen on each opening; on closing it calls
    /// OnWindowClose and RemoveEventListener, and hides the window. A window hidden by its own code
    /// is closed so as well.
    /// </summary>
    public class MMUIBaseWindow : MonoBehaviour
    {
        /// <summary>
        /// The panel on the window's root, which sets its depth among the open windows.
        /// </summary>
        public UIPanel Panel;

        public MMUIWindowInfo WindowInfo;

        /// <summary>
        /// Whether a window opened again while it shows is raised above the open windows.
        /// </summary>
        public bool AutoSetDepth = true;

        /// <summary>
        /// Moves the depth of the panels below the window's own panel by depthDiff.
        /// </summary>
        public void UpdateChildPanels(int depthDiff)
        {
            foreach (UIPanel panel in gameObject.GetComponentsInChildren<UIPanel>())
            {
                if (panel != Panel)
                {
                    panel.depth += depthDiff;
                }
            }
        }

        /// <summary>
        /// Puts the panels below the window's own panel at the window's sorting order.
        /// </summary>
        public void UpdateChildSortOrder(int sortingOrder)
        {
            foreach (UIPanel panel in gameObject.GetComponentsInChildren<UIPanel>())
            {
                if (panel != Panel)
                {
                    panel.sortingOrder = sortingOrder;
                }
            }
        }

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

        private void OnDisable()
        {
            if (!gameObject.activeSelf && WindowInfo != null && WindowInfo.Window == this && WindowInfo.IsOpen)
            {
                MMUIManager.Instance.CloseWindow(WindowInfo.AssetName);
            }
        }

        public virtual void OnDestroy()
        {
        }
    }
}
