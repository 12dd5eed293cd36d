/*
 * A store page lists world store items and shows the player's courage essence balance and the
 * store's refresh price. Awake finds the page's widgets, binds the back, currency and refresh
 * buttons, and subscribes EventHandler to "Data" messages, which OnDestroy later removes.
 * GenerateItems builds one cell per store entry into a two-row grid and records them in theList.
 * RefreshItems later updates those same cells in place. EventHandler chooses between a rebuild and
 * an in-place refresh by message key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.UI;

public class WorldBossPageUI : MonoBehaviour
{
    #region UnityCtrl

    /// <summary>
    /// This holds the cells made by the last GenerateItems. RefreshItems walks it, and each rebuild
    /// clears it.
    /// </summary>
    private List<WorldStoreItemUI> theList = new List<WorldStoreItemUI>();

    void Awake()
    {
        LoadContent();

        // The back button closes StoreWindow and returns to the window recorded in
        // sourceWindowKey, or to CastleWindow when none is recorded. The key is then cleared, so
        // the next store visit starts without a source.
        UIEventListener.Get(btn_back).onClick = delegate
        {
            MMUIManager.Instance.CloseWindow("StoreWindow");
            if (string.IsNullOrEmpty(StoreWindowUI.sourceWindowKey))
            {
                MMUIManager.Instance.OpenWindow("CastleWindow");
            }
            else
            {
                MMUIManager.Instance.OpenWindow(StoreWindowUI.sourceWindowKey);
                StoreWindowUI.sourceWindowKey = string.Empty;
            }
        };
        UIEventListener.Get(btn_guildCoin).onClick = delegate { WorldBossManager.Instance.OpenBaseWindow(); };

        // The listener added here is removed in OnDestroy with the same handler and type string,
        // so the two must change together.
        Register("Data");
        UIEventListener.Get(btn_refresh).onClick = RefreshStore;
    }

    private UILabel label_guildCoin;

    private GameObject btn_guildCoin;

    private GameObject btn_back;

    private Transform content;

    private UILabel label_refreshPrice;

    private GameObject btn_refresh;

    /// <summary>
    /// StoreItem is the cell prefab. GenerateItems expects a WorldStoreItemUI component on it.
    /// </summary>
    public GameObject StoreItem;

    #endregion

    #region Message

    public void Register(string type)
    {
        Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
    }

    public void Obsolete()
    {
    }

    /// <summary>
    /// Messages are ignored while this page is inactive or StoreWindow is closed, so the page needs
    /// RefreshUI when it is shown again. "RefreshWorldStore" recreates every cell, while
    /// "CourageEssence" and "SoldWorldStoreItem" only update labels and the existing cells.
    /// </summary>
    public void EventHandler(string key, Hashtable hash)
    {
        if (gameObject.activeSelf && MMUIManager.Instance.IsWindowOpen("StoreWindow"))
        {
            if (key == "RefreshWorldStore")
            {
                RefreshLabel();
                GenerateItems();
            }
            if (key == "CourageEssence" || key == "SoldWorldStoreItem")
            {
                RefreshLabel();
                RefreshItems();
            }
        }
    }

    private void OnDestroy()
    {
        Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
    }

    #endregion

    #region 接口

    private void LoadContent()
    {
        btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
        label_guildCoin = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_guildCoin");
        content = MMUIHelper.FindDeepChild(gameObject, "content");
        label_refreshPrice = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_refreshPrice");
        btn_refresh = MMUIHelper.FindDeepChild(gameObject, "btn_refresh").gameObject;
        btn_guildCoin = MMUIHelper.FindDeepChild(gameObject, "btn_guildCoin").gameObject;
    }

    public void RefreshUI()
    {
        GenerateItems();
        RefreshLabel();
    }

    /// <summary>
    /// This only forwards the request to WorldStoreManager and does not redraw the page itself.
    /// </summary>
    private void RefreshStore(GameObject btn)
    {
        WorldStoreManager.Instance.RefreshStore();
    }

    public void RefreshLabel()
    {
        //刷新按钮
        if (WorldStoreManager.Instance.WorldRefreshPrice == 0)
        {
            label_refreshPrice.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_114");
        }
        else
        {
            label_refreshPrice.text = WorldStoreManager.Instance.WorldRefreshPrice.ToString();
        }
        label_guildCoin.text = WorldBossManager.Instance.MyCourageEssenceNumber.ToString();
    }

    public void GenerateItems()
    {
        // Old cells are destroyed and the scroll view is reset before new cells are built.
        MMUIHelper.DestroyAllChildren(content);
        content.GetComponent<UIScrollView>().ResetPosition();

        theList.Clear();
        // Cells fill columns of two. Index i sits 220 units right per column (i / 2) and 315 units
        // down when i is odd: i 0 is at (-230, 97), i 1 at (-230, -218) and i 2 at (-10, 97).
        for (int i = 0; i < WorldStoreManager.Instance.AllWorldStoreInfo.Count; i++)
        {
            Vector3 startPos = new Vector3(-230, 97, 0);
            GameObject obj = Instantiate(StoreItem);
            obj.transform.parent = content;
            obj.transform.localScale = Vector3.one;
            // Loop index i reads store entry i + 1, so with Count 3 the entries at keys 1, 2 and 3
            // are used.
            obj.GetComponent<WorldStoreItemUI>().SetStoreItem(WorldStoreManager.Instance.AllWorldStoreInfo[i + 1]);
            obj.transform.localPosition = startPos + new Vector3(220 * (i / 2), -315 * (i % 2), 0.0f);
            theList.Add(obj.GetComponent<WorldStoreItemUI>());
        }
    }

    /// <summary>
    /// Existing cells are updated and none are added or removed, so a change in the number of store
    /// entries needs GenerateItems instead.
    /// </summary>
    public void RefreshItems()
    {
        if (theList.Count != 0)
        {
            theList.ForEach(t =>
            {
                t.RefreshUI();
            });
        }
    }

    #endregion
}
