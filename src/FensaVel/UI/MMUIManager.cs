/*
 * Keeps one MMUIWindowInfo per row of the window table, keyed by asset name, and runs each window
 * through its lifecycle. The first opening makes the window from its prefab under UIRoot and calls
 * LoadContent and OnInitialize. Each opening that finds it closed places its panel above the open
 * windows, activates it and calls InitEventListener; every opening then calls OnWindowOpen.
 * Closing calls OnWindowClose, then RemoveEventListener, and deactivates it. InitLocalData must
 * run before any open or close, since both look windows up in AllUIWindowInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// Opens and closes the windows of the window table (LocalData's UIWindowDataList) under the
    /// scene's UIRoot. Opening a Normal window closes the other Normal windows; popups queued with
    /// EnqueueNewPopup open one at a time.
    /// </summary>
    public class MMUIManager : Singleton<MMUIManager>
    {
        /// <summary>
        /// Gap between a newly opened window's panel and the highest open panel, for both depth and
        /// sorting order.
        /// </summary>
        private const int DepthStep = 10;

        public Dictionary<string, MMUIWindowInfo> AllUIWindowInfo = new Dictionary<string, MMUIWindowInfo>();

        private readonly Queue<KeyValuePair<string, Hashtable>> _popupQueue = new Queue<KeyValuePair<string, Hashtable>>();

        /// <summary>
        /// Builds the window list from the window table.
        /// </summary>
        public override void InitLocalData()
        {
            // Clearing first means a second call drops the infos of windows already made, and the
            // manager loses their Window references.
            AllUIWindowInfo.Clear();
            foreach (var data in MonoSingleton<LocalData>.Instance.UIWindowDataList)
            {
                // A repeated AssetName keeps the later row.
                AllUIWindowInfo[data.AssetName] = new MMUIWindowInfo(data);
            }
        }

        public void OpenWindow(string windowName)
        {
            OpenWindow(windowName, null);
        }

        /// <summary>
        /// Has every window made so far that Lua drives fetch its Lua functions again at its next
        /// opening.
        /// </summary>
        public void ClearAllLuaDelegate()
        {
            foreach (var info in AllUIWindowInfo.Values)
            {
                // The cast gives null both for windows of another type and for infos whose window
                // has not been made yet.
                var luaWindow = info.Window as IxdeZo.Lua.UILuaBehavior;
                if (luaWindow != null)
                {
                    luaWindow.ClearLuaDelegate();
                }
            }
        }

        public void OpenWindow(string windowName, Hashtable hash)
        {
            MMUIWindowInfo info;
            if (!AllUIWindowInfo.TryGetValue(windowName, out info))
            {
                Debug.LogError("No window " + windowName + " in the window table");
                return;
            }
            if (info.WindowType == UIWindowType.Normal)
            {
                foreach (var other in new List<MMUIWindowInfo>(AllUIWindowInfo.Values))
                {
                    if (other != info && other.IsOpen && other.WindowType == UIWindowType.Normal)
                    {
                        CloseWindow(other.AssetName);
                    }
                }
            }
            // A window is made only once and kept; later openings reactivate the same object.
            if (info.Window == null)
            {
                info.LoadAssetPrefab();
                var go = (GameObject)Object.Instantiate(info.AssetPrefab, GameObject.Find("UIRoot").transform);
                go.name = windowName;
                info.Window = go.GetComponent<MMUIBaseWindow>();
                info.Window.Panel = go.GetComponent<UIPanel>();
                info.Window.WindowInfo = info;
                info.Window.LoadContent();
                info.Window.OnInitialize();
            }
            // Reopening a window that is open skips depth and listener setup, so OnWindowOpen runs
            // again with the new hash.
            if (!info.IsOpen)
            {
                if (info.Window.Panel != null)
                {
                    // Only the window's own panel moves here: with open panels at depths 10 and
                    // 20, the new one gets 30.
                    info.Window.Panel.depth = GetCurUIMaxDepth() + DepthStep;
                    info.Window.Panel.sortingOrder = GetMaxUISortOrder() + DepthStep;
                }
                info.IsOpen = true;
                info.Window.gameObject.SetActive(true);
                info.Window.InitEventListener();
            }
            // A null hash becomes an empty table, so a window can read it without a null check.
            info.Window.OnWindowOpen(hash ?? new Hashtable(), info);
            // The tutorial's guiders start on a window's opening.
            MessageManager.Instance.CastEvent("UI", "OpenWindow", MMUIHelper.Hash("WindowName", windowName));
        }

        public void CloseWindow(string windowName)
        {
            CloseWindow(windowName, null);
        }

        public void CloseWindow(string windowName, Hashtable hash)
        {
            MMUIWindowInfo info;
            if (!AllUIWindowInfo.TryGetValue(windowName, out info) || !info.IsOpen)
            {
                return;
            }
            // Cleared before SetActive(false), so the OnDisable that deactivation triggers finds
            // the window closed and does not call CloseWindow again; a second close returns early
            // above.
            info.IsOpen = false;
            info.Window.OnWindowClose(hash ?? new Hashtable());
            // A window that opened itself again while closing (the next of its own queue) stays, and
            // the next queued popup still opens, over it.
            if (!info.IsOpen)
            {
                info.Window.RemoveEventListener();
                info.Window.gameObject.SetActive(false);
            }
            // With popup A open and B, C queued, closing A opens B, and C waits until B closes.
            if (info.WindowType == UIWindowType.PopUp && _popupQueue.Count > 0 && !IsPopupOpen(info))
            {
                var next = _popupQueue.Dequeue();
                OpenWindow(next.Key, next.Value);
            }
        }

        public bool IsWindowOpen(string windowName)
        {
            MMUIWindowInfo info;
            return AllUIWindowInfo.TryGetValue(windowName, out info) && info.IsOpen;
        }

        /// <summary>
        /// Opens the popup now if no popup is open, else after the open ones have closed.
        /// </summary>
        public void EnqueueNewPopup(string windowName, Hashtable hash)
        {
            if (IsPopupOpen())
            {
                _popupQueue.Enqueue(new KeyValuePair<string, Hashtable>(windowName, hash));
            }
            else
            {
                OpenWindow(windowName, hash);
            }
        }

        /// <summary>
        /// The excepted info lets CloseWindow ask about the other popups while the closing one may
        /// have reopened itself.
        /// </summary>
        private bool IsPopupOpen(MMUIWindowInfo except = null)
        {
            foreach (var info in AllUIWindowInfo.Values)
            {
                if (info != except && info.IsOpen && info.WindowType == UIWindowType.PopUp)
                {
                    return true;
                }
            }
            return false;
        }

        public int GetCurUIMaxDepth()
        {
            // Starting at zero, the first window opened with no others open gets depth 10; windows
            // without a panel are skipped.
            var max = 0;
            foreach (var info in AllUIWindowInfo.Values)
            {
                if (info.IsOpen && info.Window.Panel != null)
                {
                    max = Mathf.Max(max, info.Window.Panel.depth);
                }
            }
            return max;
        }

        public int GetMaxUISortOrder()
        {
            // Same as the depth scan: zero when no open window has a panel, so the first window
            // gets sorting order 10.
            var max = 0;
            foreach (var info in AllUIWindowInfo.Values)
            {
                if (info.IsOpen && info.Window.Panel != null)
                {
                    max = Mathf.Max(max, info.Window.Panel.sortingOrder);
                }
            }
            return max;
        }
    }
}
