/*
 * Preloads the prefab of each auto-load UI window except LoadingPopup, one per frame, and reports
 * progress to an optional callback.
 */
using FensaVel;
using FensaVel.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIResourcesPreload : MonoSingleton<UIResourcesPreload> {
    Action<float> _loadProgressAction = null;
    void Start() {
    }

    public void Init(Action<float> onLoadProgress) {
        _loadProgressAction = onLoadProgress;
        ResourcesGetHelper.Init();
        StartCoroutine(Load());
    }

    IEnumerator Load() {
        // Counting first lets progress end at exactly 1: three windows report 0.33, 0.67 and 1.
        // With no windows, the loop never runs, so it never divides.
        int curCount = 0;
        int totalCount = 0;
        List<MMUIWindowInfo> loadList = new List<MMUIWindowInfo>();
        foreach (var key in Singleton<MMUIManager>.Instance.AllUIWindowInfo.Values) {
            if (key.IsAutoLoad && key.AssetName != "LoadingPopup") {
                totalCount++;
                loadList.Add(key);
            }
        }
        foreach (var windowInfo in loadList) {
            windowInfo.LoadAssetPrefab();
            curCount++;
            if (_loadProgressAction != null) {
                _loadProgressAction(curCount / (float)totalCount);
            }
            yield return null;
        }
    }
}
