/*
 * Lists the pet store and shows the pet coin balance. Awake finds the back button, coin label and
 * scroll content, and subscribes to "Data" messages until OnDestroy. Item changes while the page
 * is visible update the coin label. RefreshUI rebuilds every cell from
 * PetStoreManager.PetStoreItemList, then the balance.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using IxdeZo.UI;
using IxdeZo;
using FensaVel.UI;

public class PetStorePageUI : MonoBehaviour
{
    GameObject btn_back;

    UILabel label_petCoin;
    GameObject btn_petCoin;

    Transform content;

    public GameObject StoreItem;

    public void Register(string type)
    {
        Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
    }


    public void Obsolete()
    {
    }

    public void EventHandler(string key, Hashtable hash)
    {
        if (!gameObject.activeSelf)
            return;

        if (key == "ItemChange")
        {
            RefreshLabel();
        }
    }

    private void Awake()
    {
        LoadContent();

        UIEventListener.Get(btn_back).onClick = (btn) =>
        {
			// Unlike the drawing page, back here always returns to CastleWindow.
			Singleton<MMUIManager>.Instance.CloseWindow("StoreWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
		};


        Register("Data");
    }

    void OnDestroy()
    {
        Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
    }

    void LoadContent()
    {
        btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
        label_petCoin = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_petCoin");

        content = MMUIHelper.FindDeepChild(gameObject, "content");
    }

    //刷新UI
    public void RefreshUI()
    {
        GenerateItems();
        RefreshLabel();
    }

    public void RefreshLabel()
    {
        label_petCoin.text = Singleton<ItemManager>.Instance.GetItemNumById(PetStoreManager.PetCoinId).ToString();
    }

    public void GenerateItems()
    {
        // Old cells are cleared and the scroll reset before the grid is rebuilt.
        MMUIHelper.DestroyAllChildren(content);
        content.GetComponent<UIScrollView>().ResetPosition();

        for (int i = 0; i < Singleton<PetStoreManager>.Instance.PetStoreItemList.Count; i++)
        {
            var position = new Vector3(-230, 97, 0);

            GameObject item = Instantiate(StoreItem) as GameObject;
            item.transform.parent = content;
            item.transform.localScale = Vector3.one;
            // Cells fill two rows per column: 220 units right per column, 315 down for the second
            // row. Example: i = 3 is column 1, row 1, at (-10, -218).
            item.transform.localPosition = position + new Vector3(220 * (i / 2), -315 * (i % 2), 0);

            // The list is read at i + 1, so it must be keyed from 1 to Count.
            item.GetComponent<PetStoreItemUI>().SetStoreItem(Singleton<PetStoreManager>.Instance.PetStoreItemList[i + 1]);
        }
    }
}
