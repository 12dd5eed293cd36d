 /*
  * Drives the pet drawing page: it finds its child widgets once, wires the refresh, single-draw,
  * ten-draw, store and back buttons, and keeps the price and coin labels in step with inventory
  * and activity data. A draw first passes through GeniusStoreManager.ShakeHand. It then pays with
  * a free draw, a ticket item or diamonds, and asks PetDrawingManager for the result. It plays a
  * burst plus one light beam per drawn slot, and after 0.6 seconds shows the reward popup. The
  * reward slots are refilled from PetDrawingManager.AllItemData and spun by the TweenRotateHelper
  * components under the reward panel. Data messages and NewLogicManager events are subscribed in
  * Awake and released in OnDestroy.
  */
 using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using System;
using IxdeZo;
using IxdeZo.UI;
using FensaVel.UI;
using FensaVel;



public class PetPageUI : MonoBehaviour
{
    /// <summary>
    /// Parent searched by StartRotate for the rotating slot helpers.
    /// </summary>
    Transform rewardPanel;

    GameObject btn_refresh;
    UILabel label_refreshPrice;
    UILabel label_petCoin;

    GameObject btn_change;


    GameObject btn_purchaseOnce;
    UISprite PurchaseOncePrice;
    UILabel PurchaseOnceLabel;
    GameObject purchaseOnceNew;

    GameObject btn_purchaseTence;
    UISprite PurchaseTencePrice;
    UILabel PurchaseTenceLabel;

    GameObject btn_back;

    GameObject discount_spr;

    /// <summary>
    /// Reward slot roots in display order. Slot i shows AllItemData entry i + 1, and slot 0's
    /// rotation is also used to aim the drawing beams. It must hold at least as many entries as
    /// AllItemData.
    /// </summary>
    [SerializeField]
    GameObject[] rewards;

    /// <summary>
    /// Prefabs instantiated by GenerateReward, one per reward category; effect is added on top of a
    /// whole pet reward.
    /// </summary>
    public GameObject common;
    public GameObject equip;
    public GameObject genius;
    public GameObject item;
    public GameObject fashion;
    public GameObject pet;
    public GameObject effect;

    /// <summary>
    /// ChouquEffect1 is spawned once per draw; ChouquEffect2 once per drawn slot.
    /// </summary>
    public GameObject ChouquEffect1;
    public GameObject ChouquEffect2;

    bool isDrawing;

    public void Register(string type)
    {
        Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
    }


    public void Obsolete()
    {
    }

    /// <summary>
    /// Ignores messages while the page is hidden. Both the item change and single-purchase keys
    /// only redraw the price and coin widgets through RefreshSprite.
    /// </summary>
    public void EventHandler(string key, Hashtable hash)
    {
        if (!gameObject.activeSelf)
            return;

        if (key == "ItemChange")
        {
            RefreshSprite();
        }
        else if (key == "PurchasePetOnce")
        {
            RefreshSprite();



        }
    }



    private void Awake()
    {

        // Must run first, because the button fields used by the UIEventListener bindings below are
        // filled here.
        LoadContent();
        UIEventListener.Get(btn_refresh).onClick = RefreshItems;


        UIEventListener.Get(btn_change).onClick = (btn) =>
        {
            Singleton<MMUIManager>.Instance.OpenWindow("StoreWindow");
        };

        // Draw buttons go through ShakeHand with the real purchase method as its callback, rather
        // than purchasing directly.
        UIEventListener.Get(btn_purchaseOnce).onClick = ShakeHandOnce;

        UIEventListener.Get(btn_purchaseTence).onClick = ShakeHandTence;

        UIEventListener.Get(btn_back).onClick = (btn) =>
        {
			// Back returns to the window recorded in StoreWindowUI.sourceWindowKey, or to
			// CastleWindow when none is set. The key is cleared after use, so the next back press
			// falls back to the castle unless it is set again.
			Singleton<MMUIManager>.Instance.CloseWindow("StoreWindow");
            if (String.IsNullOrEmpty(StoreWindowUI.sourceWindowKey))
            {
                Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
            }
            else
            {
                Singleton<MMUIManager>.Instance.OpenWindow(StoreWindowUI.sourceWindowKey);
                StoreWindowUI.sourceWindowKey = string.Empty;
            }
		};


        // Paired with the RemoveListener and event unsubscription in OnDestroy, which use the same
        // "Data" type.
        Register("Data");
        Singleton<NewLogicManager>.Instance.NewLogicEvent += RefreshNew;

    }

    void OnDestroy()
    {
        Singleton<NewLogicManager>.Instance.NewLogicEvent -= RefreshNew;
        Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
    }

    void OnEnable()
    {
        // Replays each slot's entry tween from its start every time the page is shown.
        foreach (var item in rewards)
        {
            item.GetComponent<TweenPosition>().ResetToBeginning();
            item.GetComponent<TweenPosition>().PlayForward();
        }
        isDrawing = false;
    }
    void LoadContent()
    {
        rewardPanel = MMUIHelper.FindDeepChild(gameObject, "rewardPanel");

        //获得按钮
        btn_refresh = MMUIHelper.FindDeepChild(gameObject, "btn_refresh").gameObject;
        // The price label is looked up under the refresh button, not the page root. The
        // "sprite_price" and "Label" lookups below likewise search within their own button, since
        // both draw buttons use the same child names.
        label_refreshPrice = MMUIHelper.FindDeepChild<UILabel>(btn_refresh, "label_refreshPrice");
        label_petCoin = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_petCoin");

        btn_change = MMUIHelper.FindDeepChild(gameObject, "btn_change").gameObject;
        btn_purchaseOnce = MMUIHelper.FindDeepChild(gameObject, "btn_purchaseOnce").gameObject;
        PurchaseOncePrice = MMUIHelper.FindDeepChild<UISprite>(btn_purchaseOnce, "sprite_price");
        PurchaseOnceLabel = MMUIHelper.FindDeepChild<UILabel>(btn_purchaseOnce, "Label");
        purchaseOnceNew = MMUIHelper.FindDeepChild(btn_purchaseOnce, "haveNew").gameObject;

        btn_purchaseTence = MMUIHelper.FindDeepChild(gameObject, "btn_purchaseTence").gameObject;
        PurchaseTencePrice = MMUIHelper.FindDeepChild<UISprite>(btn_purchaseTence, "sprite_price");
        PurchaseTenceLabel = MMUIHelper.FindDeepChild<UILabel>(btn_purchaseTence, "Label");

        btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;

        discount_spr = MMUIHelper.FindDeepChild(btn_purchaseTence, "discount_spr").gameObject;
    }

    //刷新UI
    void RefreshItems(GameObject btn)
    {
        // The refresh happens only when the diamond check for RefreshPrice passes. New items are
        // rolled, the slots are rebuilt and spun, and the daily refresh count goes up.
        if (RewardHelper.IsCostAvailable(UsedItemType.Diamond, (int)Singleton<PetDrawingManager>.Instance.RefreshPrice, LocalizationHelper.FormatString("LOCAL_TEXT_CS_645"), IxviVexDataLog.ConsumeChangeType.RefreshPetDrawing))
        {
            Singleton<PetDrawingManager>.Instance.ResetAllItem();
            RefreshItemsUI();
            StartRotate();

            Singleton<DailyDataManager>.Instance.RefreshPetTime_num++;
            // Read after the count is incremented, so the label shows whatever RefreshPrice
            // returns once this refresh is counted.
            label_refreshPrice.text = Singleton<PetDrawingManager>.Instance.RefreshPrice.ToString();
        }
    }

    private void ShakeHandOnce(GameObject btn)
    {
        Singleton<GeniusStoreManager>.Instance.ShakeHand(PurchaseOnce, btn);
    }
    private void ShakeHandTence(GameObject btn)
    {
        Singleton<GeniusStoreManager>.Instance.ShakeHand(PurchaseTence, btn);
    }

    //购买
    private void PurchaseOnce(GameObject btn)
    {
        // Payment order is a free draw first, then one unit of item 28, then diamonds at
        // PetOncePrice. A failed diamond check ends without drawing.
        if (Singleton<PetDrawingManager>.Instance.IsDrawingOnceFree)
        {
            GoPurchaseOnce();
            return;
        }

        if (Singleton<ItemManager>.Instance.GetItemNumById(28) > 0)
        {
            Singleton<ItemManager>.Instance.UseItem(28, 1);
            GoPurchaseOnce();
        }
        else
        {
            if (RewardHelper.IsCostAvailable(UsedItemType.Diamond, (int)Singleton<PetDrawingManager>.Instance.PetOncePrice, LocalizationHelper.FormatString("LOCAL_TEXT_CS_646"), IxviVexDataLog.ConsumeChangeType.PetDrawingOne))
            {
                GoPurchaseOnce();
            }
        }

    }

    /// <summary>
    /// Takes a single result and wraps its reward and slot id in one-element lists, so it shares
    /// the effect and popup code with the ten-draw.
    /// </summary>
    public void GoPurchaseOnce()
    {
        PetDrawingItemInfo reward = Singleton<PetDrawingManager>.Instance.PurchaseOnce();

        List<int> id = new List<int>();

        List<CommonRewardData> rewardList = new List<CommonRewardData>();
        rewardList.Add(reward.Reward);
        id.Add(reward.Id);

        PlayDrawingEffect(id);
        



        // The popup waits 0.6 seconds so the burst and the beams, which start 0.2 seconds in, play
        // first. Its first callback spins the slots; the second starts another single draw through
        // ShakeHandOnce.
        TimeHelper.StartDelayAction(() =>
        {
            RewardHelper.ShowPetDrawingPopUp(rewardList, () =>
            {
                StartRotate();
            }
            , () =>
            {
                ShakeHandOnce(btn_purchaseOnce);
            });
        }, 0.6f);

    }

    private void PurchaseTence(GameObject btn)
    {
        // Same as the single draw but with item 29 and PetTencePrice, and with no free-draw check.
        if (Singleton<ItemManager>.Instance.GetItemNumById(29) > 0)
        {
            Singleton<ItemManager>.Instance.UseItem(29, 1);
            GoPurchaseTence();
        }
        else
        {
            if (RewardHelper.IsCostAvailable(UsedItemType.Diamond, (int)Singleton<PetDrawingManager>.Instance.PetTencePrice, LocalizationHelper.FormatString("LOCAL_TEXT_CS_647"), IxviVexDataLog.ConsumeChangeType.PetDrawingTen))
            {
                GoPurchaseTence();
            }
        }

    }

    private void GoPurchaseTence()
    {
        var rewards = Singleton<PetDrawingManager>.Instance.PurchaseTence();

        List<CommonRewardData> rewardList = new List<CommonRewardData>();
        List<int> positionList = new List<int>();
        // Both lists keep the manager's result order, so beam i and popup entry i refer to the
        // same drawn item.
        rewards.ForEach(t => rewardList.Add(t.Reward));
        rewards.ForEach(t => positionList.Add(t.Id));

        PlayDrawingEffect(positionList);


        // Same 0.6 second delay; here the second popup callback repeats the ten-draw.
        TimeHelper.StartDelayAction(() =>
        {
            RewardHelper.ShowPetDrawingPopUp(rewardList, () =>
            {
                StartRotate();
            }
            , () =>
            {
                ShakeHandTence(btn_purchaseTence);
            });
        }, 0.6f);
    }


    /// <summary>
    /// Full redraw: prices and coins, slot contents, refresh price and the new-draw marker.
    /// </summary>
    public void RefreshUI()
    {
        RefreshSprite();
        RefreshItemsUI();

        label_refreshPrice.text = Singleton<PetDrawingManager>.Instance.RefreshPrice.ToString();

        purchaseOnceNew.SetActive(Singleton<NewLogicManager>.Instance.HasNewPetDrawing);

         
        
    }

    public void RefreshItemsUI()
    {
        // AllItemData is read at i + 1, so it must answer to keys 1 through Count. Each slot's old
        // reward child is destroyed before the new one is built.
        for (int i = 0; i < Singleton<PetDrawingManager>.Instance.AllItemData.Count; i++)
        {
            var item = Singleton<PetDrawingManager>.Instance.AllItemData[i + 1];
            var panel = MMUIHelper.FindDeepChild(rewards[i], "reward");
            MMUIHelper.DestroyAllChildren(panel);

            GenerateReward(item.Reward, panel.gameObject);
        }
    }

    /// <summary>
    /// Creates the slot widget for one reward. Types with no case here, such as Genius, add nothing
    /// to the slot.
    /// </summary>
    private void GenerateReward(CommonRewardData theReward, GameObject targetReward)
    {
        switch (theReward.RewardType)
        {
            case CommonRewardType.Gold:
            case CommonRewardType.Diamond:
            case CommonRewardType.Honour:
            case CommonRewardType.Melten:
                GameObject goldReward = Instantiate(common) as GameObject;
                // Assigning transform.parent keeps the world transform, so scale, position and
                // rotation are reset afterwards to sit at the slot origin. The same steps repeat
                // in every case.
                goldReward.transform.parent = targetReward.transform;
                goldReward.transform.localScale = Vector3.one;
                goldReward.transform.localPosition = Vector3.zero;
                goldReward.transform.localEulerAngles = Vector3.zero;
                IRewardSet goldInterface = goldReward.GetComponent<IRewardSet>();
                goldInterface.SetThisRewardInfo(theReward);
                RewardHelper.AddButtonEvent(goldReward, theReward);
                break;
            case CommonRewardType.Equip:
                GameObject equipReward = Instantiate(equip) as GameObject;
                equipReward.transform.parent = targetReward.transform;
                equipReward.transform.localScale = Vector3.one;
                equipReward.transform.localPosition = Vector3.zero;
                equipReward.transform.localEulerAngles = Vector3.zero;
                IRewardSet gequipInterface = equipReward.GetComponent<IRewardSet>();
                gequipInterface.SetThisRewardInfo(theReward);
                RewardHelper.AddButtonEvent(equipReward, theReward);
                break;
            case CommonRewardType.GeniusFrag:
                GameObject geniusReward = Instantiate(genius) as GameObject;
                geniusReward.transform.parent = targetReward.transform;
                geniusReward.transform.localScale = Vector3.one;
                geniusReward.transform.localPosition = Vector3.zero;
                geniusReward.transform.localEulerAngles = Vector3.zero;
                IRewardSet gInterface = geniusReward.GetComponent<IRewardSet>();
                gInterface.SetThisRewardInfo(theReward);
                RewardHelper.AddButtonEvent(geniusReward, theReward);
                break;
            case CommonRewardType.Item:
                GameObject itemReward = Instantiate(item) as GameObject;
                itemReward.transform.parent = targetReward.transform;
                itemReward.transform.localPosition = Vector3.zero;
                itemReward.transform.localScale = Vector3.one;
                itemReward.transform.localEulerAngles = Vector3.zero;
                IRewardSet itemInterface = itemReward.GetComponent<IRewardSet>();
                itemInterface.SetThisRewardInfo(theReward);
                RewardHelper.AddButtonEvent(itemReward, theReward);
                break;
            case CommonRewardType.Fashion:
                GameObject fashionReward = Instantiate(fashion) as GameObject;
                fashionReward.transform.parent = targetReward.transform;
                fashionReward.transform.localPosition = Vector3.zero;
                fashionReward.transform.localEulerAngles = Vector3.zero;
                fashionReward.transform.localScale = Vector3.one;

                // Fashion rewards are filled through FashionItemUI instead of IRewardSet.
                FashionItemUI itemUI = fashionReward.GetComponent<FashionItemUI>();
                itemUI.SetFashionItemInfo(theReward.fashion);
                RewardHelper.AddButtonEvent(fashionReward, theReward);
                break;
            case CommonRewardType.PetFrag:
            case CommonRewardType.Pet:
                GameObject petReward = Instantiate(pet) as GameObject;
                petReward.transform.parent = targetReward.transform;
                petReward.transform.localPosition = Vector3.zero;
                petReward.transform.localScale = Vector3.one;
                petReward.transform.localEulerAngles = Vector3.zero;
                IRewardSet petInterface = petReward.GetComponent<IRewardSet>();
                petInterface.SetThisRewardInfo(theReward);

                // Only a whole pet, not a fragment, gets the extra effect. Its RenderQueueModifier
                // with type BACK targets the pet widget.
                if (theReward.RewardType == CommonRewardType.Pet)
                {
                    GameObject petEffect = Instantiate(effect) as GameObject;
                    petEffect.transform.parent = targetReward.transform;
                    petEffect.transform.localPosition = Vector3.zero;
                    petEffect.transform.localScale = Vector3.one;
                    petEffect.transform.localEulerAngles = Vector3.zero;

                    RenderQueueModifier modifier = petEffect.AddComponent<RenderQueueModifier>();
                    modifier.m_target = petReward.GetComponent<UIWidget>();
                    modifier.m_type = RenderQueueModifier.RenderType.BACK;
                }

                RewardHelper.AddButtonEvent(petReward, theReward);
                break;
        }
    }

    //播放旋转效果
    public void StartRotate()
    {
        // GetComponentsInChildren without arguments finds only active helpers, so hidden slots
        // don't spin.
        TweenRotateHelper[] scripts = rewardPanel.GetComponentsInChildren<TweenRotateHelper>();
        foreach (var item in scripts)
        {
            item.StartRotate();
        }
    }

    //播放抽取宠物效果
    [com.alriro.lib.core.Button]
    public void PlayDrawingEffect(List<int> positionList)
    {
        // The burst plays at once; the beams follow from the coroutine.
        var go = Instantiate(ChouquEffect1) as GameObject;
        RewardHelper.AddPrefab(gameObject.transform, go, Vector3.one, Vector3.zero);

        StartCoroutine(GenerateLighting(positionList));
    }

    public IEnumerator GenerateLighting(List<int> positionList)
    {
        // Beams appear 0.2 seconds after the burst.
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < positionList.Count; i++)
        {
            GameObject lighting = Instantiate(ChouquEffect2) as GameObject;
            RewardHelper.AddPrefab(gameObject.transform, lighting, Vector3.one, new Vector3(0, 0, 0));

            var bf = MMUIHelper.FindDeepChild(lighting, "bf");

            // Each step of slot id turns the beam 30 degrees clockwise. The first slot's current
            // rotation is subtracted, and a further 180 degrees is taken off. Example: id 4 with
            // slot 0 at 0 degrees gives z = 3 × -30 - 0 - 180 = -270.
            bf.localEulerAngles = new Vector3(0, 0, (positionList[i] - 1) * (-30)) - (rewards[0].transform.localEulerAngles) - new Vector3(0, 0, 180);
        }
    }

    public void RefreshNew(string key)
    {
        // Only the store-reward key touches the marker; other NewLogicManager keys are ignored.
        if (key == "NewStoreReward")
        {
            purchaseOnceNew.SetActive(Singleton<NewLogicManager>.Instance.HasNewPetDrawing);
        }
    }

    public void RefreshSprite()
    {

        //打折

        bool open = Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.宠物打折);
        // The discount badge shows only while the pet discount activity is open.
        discount_spr.SetActive(open);
        if (open)
        {
            float discountLevel = Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.宠物打折).Para1.ToFloat();

            // The label is given 1 minus the activity's first parameter, so a parameter read as
            // 0.8 passes 0.2.
            MMUIHelper.FindDeepChild<UILabel>(discount_spr, "Label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_76", 1f - discountLevel);
        }

        label_petCoin.text = Singleton<ItemManager>.Instance.GetItemNumById(PetStoreManager.PetCoinId).ToString();
        // With at least one of item 28, the single button shows Label2 and the owned count;
        // otherwise it shows Label1 and the diamond price.
        if (Singleton<ItemManager>.Instance.GetItemNumById(28) > 0)
        {
            MMUIHelper.FindDeepChild(btn_purchaseOnce, "Label1").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(btn_purchaseOnce, "Label2").gameObject.SetActive(true);
            PurchaseOncePrice.spriteName = "ding_5_13";
            PurchaseOnceLabel.text = Singleton<ItemManager>.Instance.GetItemNumById(28).ToString();
        }
        else
        {
            PurchaseOncePrice.spriteName = "ding_5_2";
            PurchaseOnceLabel.text = Singleton<PetDrawingManager>.Instance.PetOncePrice.ToString();
            MMUIHelper.FindDeepChild(btn_purchaseOnce, "Label1").gameObject.SetActive(true);
            MMUIHelper.FindDeepChild(btn_purchaseOnce, "Label2").gameObject.SetActive(false);
        }

        // The ten button follows the same rule with item 29 and PetTencePrice.
        if (Singleton<ItemManager>.Instance.GetItemNumById(29) > 0)
        {
            PurchaseTencePrice.spriteName = "ding_5_14";
            PurchaseTenceLabel.text = Singleton<ItemManager>.Instance.GetItemNumById(29).ToString();
            MMUIHelper.FindDeepChild(btn_purchaseTence, "Label1").gameObject.SetActive(false);
            MMUIHelper.FindDeepChild(btn_purchaseTence, "Label2").gameObject.SetActive(true);
        }
        else
        {
            PurchaseTencePrice.spriteName = "ding_5_2";
            PurchaseTenceLabel.text = Singleton<PetDrawingManager>.Instance.PetTencePrice.ToString();
            MMUIHelper.FindDeepChild(btn_purchaseTence, "Label1").gameObject.SetActive(true);
            MMUIHelper.FindDeepChild(btn_purchaseTence, "Label2").gameObject.SetActive(false);
        }

        // Checked last so that a free draw overrides the item or price display: the price sprite
        // is cleared and the label gets its own localized text.
        if (Singleton<PetDrawingManager>.Instance.IsDrawingOnceFree)
        {
            PurchaseOncePrice.spriteName = "";
            PurchaseOnceLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_114");
            MMUIHelper.FindDeepChild(btn_purchaseOnce, "Label1").gameObject.SetActive(true);
            MMUIHelper.FindDeepChild(btn_purchaseOnce, "Label2").gameObject.SetActive(false);

        }
    }
}
