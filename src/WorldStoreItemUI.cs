/*
 * Shows one store entry: Awake looks up its labels, buy button and sold-out mark by name through
 * MMUIHelper and wires the button to WorldStoreManager; SetStoreItem keeps the entry and draws it
 * by RefreshUI, which needs Awake to have run first.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

/// <summary>
/// One entry of the world boss store: name, count and price in courage essence, the sold-out mark,
/// and its buy button.
/// </summary>
public class WorldStoreItemUI : MonoBehaviour
{
    private UILabel label_name;
    private UILabel label_num;
    private UILabel label_price;
    private GameObject btn_purchase;
    private GameObject soldOut;
    private StoreItemInfo thisStoreItemInfo;

    public void Awake()
    {
        label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
        label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
        label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_price");
        btn_purchase = MMUIHelper.FindDeepChild(gameObject, "btn_purchase").gameObject;
        soldOut = MMUIHelper.FindDeepChild(gameObject, "soldOut").gameObject;
        // The click reads the field when it fires, so it buys the entry set last, and passes null
        // if none was set yet.
        UIEventListener.Get(btn_purchase).onClick = delegate { WorldStoreManager.Instance.PurchaseItem(thisStoreItemInfo); };
    }

    public void SetStoreItem(StoreItemInfo item)
    {
        thisStoreItemInfo = item;
        RefreshUI();
    }

    public void RefreshUI()
    {
        label_name.text = thisStoreItemInfo.TheItemReward.ToString();
        label_num.text = "x" + thisStoreItemInfo.Value;
        label_price.text = thisStoreItemInfo.Price.ToString();
        soldOut.SetActive(thisStoreItemInfo.IsSoldOut);
    }
}
