/*
 * Shows the hero's bag as four tabbed pages: equipment, items, fashion and jewels. LoadContent
 * finds the child widgets by name, and OnInitialize then wires button clicks and subscribes to
 * "Data" messages, so it needs LoadContent to have run first. OnWindowOpen always starts on the
 * equipment tab. The curSelect string is shared state: SelectPage uses it to ignore a click on the
 * tab already shown, and EventHandler uses it so that only the visible list is rebuilt. The
 * equipment, item and fashion lists feed grid-indexed dictionaries to GridLoopScrollView, while
 * the jewel page positions pooled JewelItemUI cells by hand.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XLua;
using IxdeZo.Data;
using System;

namespace IxdeZo.UI
{
	public class BagWindowUI : FensaVel.UI.MMUIBaseWindow
    {
        private UILabel bagCapacity;
        private FensaVel.UI.GridLoopScrollView equipGridLoopScroll;
        private FensaVel.UI.GridLoopScrollView itemGridLoopScroll;
        private FensaVel.UI.GridLoopScrollView fashionGridLoopScroll;
        private Transform jewelList;

        private GameObject btn_equipPage;
        private GameObject btn_itemPage;
        private GameObject item_new;
        private GameObject btn_fashionPage;
        private GameObject btn_Jewel;
        private GameObject btn_jewelUp;
        private GameObject page_equip;
        private GameObject page_item;
        private GameObject page_fashion;
        private GameObject page_jewel;

        private GameObject label_line;
        private GameObject btn_meltPage;
        private GameObject btn_jewelDes;
        private GameObject btn_enlargeCapacity;
        private GameObject bag_empty;
        /// <summary>
        /// Holds "Equip", "Item", "Jewel", "Fashion", or the empty string that OnWindowOpen sets.
        /// </summary>
        private string curSelect;

        /// <summary>
        /// Prefab that RefreshDic instantiates when JewelPool has no spare cell. It is public and
        /// is not assigned anywhere in this class.
        /// </summary>
        public GameObject jewelItem;

        /// <summary>
        /// JewelBagsGameobjects holds the cells shown in the bag section and
        /// JewelEquipedGameobjects holds the equipped section. Both take cells from JewelPool and
        /// return them to it. List order decides on-screen position, because the layout uses each
        /// cell's index.
        /// </summary>
        private List<JewelItemUI> JewelBagsGameobjects = new List<JewelItemUI>();
        private List<JewelItemUI> JewelEquipedGameobjects = new List<JewelItemUI>();
        private List<JewelItemUI> JewelPool = new List<JewelItemUI>();

        /// <summary>
        /// OnInitialize calls this with "Data", and OnDestroy removes the listener for that same
        /// type.
        /// </summary>
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        /// <summary>
        /// Each key is tested separately, but a message matches at most one branch. Lists are
        /// rebuilt only for the tab currently shown. The other tabs catch up because SelectPage
        /// refreshes a list each time its tab is selected.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            // Messages that arrive while the window is inactive are dropped. OnWindowOpen redraws
            // the equipment tab and the counters when the window reopens.
            if (base.gameObject.activeSelf)
            {
                if (key == "ItemChange")
                {
                    if (curSelect == "Item") RefreshItemList();
                    // Updates the marker on the item tab button even when another tab is shown.
                    item_new.SetActive(Singleton<IxdeZo.Data.NewLogicManager>.Instance.HasAvailableJewelBag);
                }
                if (key == "ChangeEquip" || key == "GetEquip")
                {
                    if (curSelect == "Equip") RefreshEquipList();
                    RefreshWindowUI();
                }
                if (key == "EnlargeBagCap")
                {
                    // Formats the label as count/capacity. For example, 37 equipped items in the
                    // bag with capacity 50 gives "37/50".
                    bagCapacity.text = User.Me.CurHero.BagEquipList.Count.ToString() + "/" + User.Me.CurHero.BagCapacity.ToString();
                }
                if (key == "JewelChange" && curSelect == "Jewel")
                {
                    RefreshJewelList();
                }
            }
        }

        /// <summary>
        /// Tab buttons are searched under "topButton", the new-marker under the item button, and
        /// jewelList and label_line under the jewel page. The melt, jewel and empty-state widgets
        /// are searched anywhere in the window.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            equipGridLoopScroll = FensaVel.UI.MMUIHelper.FindDeepChild<FensaVel.UI.GridLoopScrollView>(this.gameObject, "equipList");
            itemGridLoopScroll = FensaVel.UI.MMUIHelper.FindDeepChild<FensaVel.UI.GridLoopScrollView>(this.gameObject, "itemList");
            fashionGridLoopScroll = FensaVel.UI.MMUIHelper.FindDeepChild<FensaVel.UI.GridLoopScrollView>(this.gameObject, "fashionList");

            GameObject topBt = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "topButton").gameObject;
            btn_itemPage = FensaVel.UI.MMUIHelper.FindDeepChild(topBt, "btn_Item").gameObject;
            item_new = FensaVel.UI.MMUIHelper.FindDeepChild(btn_itemPage, "haveNew").gameObject;
            btn_equipPage = FensaVel.UI.MMUIHelper.FindDeepChild(topBt, "btn_Equip").gameObject;
            btn_Jewel = FensaVel.UI.MMUIHelper.FindDeepChild(topBt, "btn_Jewel").gameObject;
            btn_fashionPage = FensaVel.UI.MMUIHelper.FindDeepChild(topBt, "btn_Fashion").gameObject;

            page_equip = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "equipPage").gameObject;
            bag_empty = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "des_noEquip").gameObject;
            page_item = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "itemPage").gameObject;
            btn_meltPage = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_melt").gameObject;
            page_fashion = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "fashionPage").gameObject;
            page_jewel = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "jewelPage").gameObject;
            // Becomes the parent transform of every jewel cell that RefreshDic instantiates.
            jewelList = FensaVel.UI.MMUIHelper.FindDeepChild(page_jewel, "jewelList");
            label_line = FensaVel.UI.MMUIHelper.FindDeepChild(page_jewel, "label_line").gameObject;

            GameObject capacity = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "bagCapacity").gameObject;
            btn_enlargeCapacity = FensaVel.UI.MMUIHelper.FindDeepChild(capacity, "enlargeButton").gameObject;

            btn_jewelUp = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_jewelUp").gameObject;
            btn_jewelDes = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_jewelDes").gameObject;


            // bagCapacity is the "valueLabel" child of the "bagCapacity" widget, not of the whole
            // window.
            bagCapacity = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(capacity, "valueLabel");

           
        }

        /// <summary>
        /// All four tab buttons share SelectPage, which tells them apart by the clicked GameObject.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            Register("Data");

            UIEventListener.Get(btn_equipPage).onClick = SelectPage;
            UIEventListener.Get(btn_itemPage).onClick = SelectPage;
            UIEventListener.Get(btn_fashionPage).onClick = SelectPage;
            UIEventListener.Get(btn_Jewel).onClick = SelectPage;

            UIEventListener.Get(btn_enlargeCapacity).onClick = OpenEnlargePage;

            UIEventListener.Get(btn_jewelDes).onClick = OpenJewelIntro;

            // Opens the melt window with "From"="Bag", the same call the full-bag prompt in
            // OnWindowOpen makes.
            UIEventListener.Get(btn_meltPage).onClick = delegate(GameObject a)
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("MeltWindow", FensaVel.UI.MMUIHelper.Hash("From", "Bag"));
            };
            UIEventListener.Get(btn_jewelUp).onClick = delegate (GameObject go)
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("JewelGeneratePopup");
            };
            // The back button opens CastleWindow instead of closing this window directly.
            UIEventListener.Get(FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject).onClick = delegate (GameObject go)
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("CastleWindow");
            };
        }

        public override void OnWindowOpen(Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Clearing curSelect is required because SelectPage returns early when the tab is
            // already current. Without this step, reopening the window on the equipment tab would
            // skip RefreshEquipList and show stale data.
            curSelect = string.Empty;
            SelectPage(btn_equipPage);
            RefreshWindowUI();
            // When the bag is full, a message popup offers to go to the melt window. Its
            // "action_yes" runs the same OpenWindow call as the melt button.
            if (User.Me.CurHero.IsBagFull)
            {
                Action action = () =>
                {
                    Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("MeltWindow", FensaVel.UI.MMUIHelper.Hash("From", "Bag"));
                };
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("NormalMessagePopup", FensaVel.UI.MMUIHelper.Hash("action_yes", action, "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_494")));
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<MessageManager>.Instance.RemoveListener(EventHandler, "Data");
        }

        /// <summary>
        /// Writes the same count/capacity text as the EnlargeBagCap branch and refreshes the item
        /// tab marker.
        /// </summary>
        private void RefreshWindowUI()
        {
            bagCapacity.text = User.Me.CurHero.BagEquipList.Count.ToString() + "/" + User.Me.CurHero.BagCapacity.ToString();
            item_new.SetActive(Singleton<IxdeZo.Data.NewLogicManager>.Instance.HasAvailableJewelBag);
        }

        /// <summary>
        /// Each branch does the same steps for its tab. It returns if the tab is already current,
        /// records the tab, highlights only its button, activates only its page, and rebuilds that
        /// page's list. The shared buttons are then switched for the tab.
        /// </summary>
        private void SelectPage(GameObject button)
        {
            if (button == btn_equipPage)
            {
                if (curSelect == "Equip") return;
                curSelect = "Equip";
                SetButtonState(btn_equipPage, true);
                SetButtonState(btn_itemPage, false);
                SetButtonState(btn_fashionPage, false);
                SetButtonState(btn_Jewel, false);

                page_jewel.SetActive(false);
                page_equip.SetActive(true);
                page_item.SetActive(false);
                page_fashion.SetActive(false);
                RefreshEquipList();
            }
            else if (button == btn_itemPage)
            {
                if (curSelect == "Item") return;
                curSelect = "Item";
                SetButtonState(btn_equipPage, false);
                SetButtonState(btn_itemPage, true);
                SetButtonState(btn_fashionPage, false);
                SetButtonState(btn_Jewel, false);

                page_jewel.SetActive(false);
                page_equip.SetActive(false);
                page_item.SetActive(true);
                page_fashion.SetActive(false);
                RefreshItemList();
            }
            else if (button == btn_Jewel)
            {
                if (curSelect == "Jewel") return;
                curSelect = "Jewel";
                SetButtonState(btn_equipPage, false);
                SetButtonState(btn_itemPage, false);
                SetButtonState(btn_fashionPage, false);
                SetButtonState(btn_Jewel, true);

                page_equip.SetActive(false);
                page_item.SetActive(false);
                page_fashion.SetActive(false);
                page_jewel.SetActive(true);
                RefreshJewelList();
            }
            else
            {
                if (curSelect == "Fashion") return;
                curSelect = "Fashion";
                SetButtonState(btn_equipPage, false);
                SetButtonState(btn_itemPage, false);
                SetButtonState(btn_fashionPage, true);
                SetButtonState(btn_Jewel, false);

                page_jewel.SetActive(false);
                page_equip.SetActive(false);
                page_item.SetActive(false);
                page_fashion.SetActive(true);
                RefreshFashionList();
            }
            // The jewel tab shows the jewel-upgrade and jewel-help buttons and hides melt. Every
            // other tab does the reverse.
            if (curSelect == "Jewel")
            {
                btn_jewelUp.SetActive(true);
                btn_meltPage.SetActive(false);
                btn_jewelDes.SetActive(true);
            }
            else
            {
                btn_jewelUp.SetActive(false);
                btn_meltPage.SetActive(true);
                btn_jewelDes.SetActive(false);
            }
        }

        /// <summary>
        /// EnlargeBagCost is looked up with the current capacity cast to int. If that capacity has
        /// no entry, a short message is shown instead of the enlarge popup.
        /// </summary>
        private void OpenEnlargePage(GameObject button)
        {
            if (Singleton<IxdeZo.Data.CommonData>.Instance.EnlargeBagCost.ContainsKey((int)User.Me.CurHero.BagCapacity))
            {
                Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("EnlargeBagPopup");
            }
            else
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_63"));
            }
        }

        private void OpenJewelIntro(GameObject btn)
        {
            string content = LocalizationHelper.FormatString("LOCAL_TEXT_CS_495");
            MessageHelper.ShowNormalText(content, LocalizationHelper.FormatString("LOCAL_TEXT_CS_496"));
        }


        /// <summary>
        /// The sprite is set on both UISprite and UIButton.normalSprite. NGUI's UIButton restores
        /// normalSprite on hover and press changes, so setting only spriteName would be undone. The
        /// unselected label colour is RGB (134, 158, 202) scaled to the 0–1 range.
        /// </summary>
        private void SetButtonState(GameObject button, bool isSelect)
        {
            if (isSelect)
            {
                button.GetComponent<UISprite>().spriteName = "5.7_button_1";
                button.GetComponent<UIButton>().normalSprite = "5.7_button_1";
                button.transform.FindChild("Label").GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                button.GetComponent<UISprite>().spriteName = "5.7_button_2";
                button.GetComponent<UIButton>().normalSprite = "5.7_button_2";
                button.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(134f / 255, 158f / 255, 202f / 255);
            }
        }
        #region 刷新装备列表
        /// <summary>
        /// Places bag equipment in row-major order. With MaxColumn 5, index 7 gets x = 7 % 5 = 2
        /// and y = 7 / 5 = 1, which is the third cell of the second row.
        /// </summary>
        public void RefreshEquipList()
        {
            Dictionary<FensaVel.UI.GridLoopScrollView.GridIndex, FensaVel.UI.LoopItemData> dataNewDic = new Dictionary<FensaVel.UI.GridLoopScrollView.GridIndex, FensaVel.UI.LoopItemData>();

            List<EquipInfo> equiplist = User.Me.CurHero.BagEquipList;
            for (int i = 0; i < equiplist.Count; ++i)
            {
                int x = i % equipGridLoopScroll.MaxColumn;
                int y = i / equipGridLoopScroll.MaxColumn;
                var data = equiplist[i];
                FensaVel.UI.LoopItemData itemData = new EquipItemUI.BagEquipItemData(data);
                dataNewDic.Add(new FensaVel.UI.GridLoopScrollView.GridIndex(x, y), itemData);
            }
            // bag_empty is one widget shared by every tab, so each refresh sets it for its own
            // list.
            if (dataNewDic.Count == 0)
            {
                bag_empty.SetActive(true);
            }
            else
            {
                bag_empty.SetActive(false);
            }
            // The whole dictionary is handed over each time. OnInitEquipData fills the cells, and
            // the remove callback does nothing.
            equipGridLoopScroll.InitOrReset(dataNewDic, OnInitEquipData, OnRemoveEquipItem);
        }


        /// <summary>
        /// Expects BagEquipItemData, the only type RefreshEquipList puts into this grid.
        /// </summary>
        private void OnInitEquipData(FensaVel.UI.GridLoopItemObject equipObj, FensaVel.UI.LoopItemData itemData)
        {
            var data = itemData as EquipItemUI.BagEquipItemData;

            EquipItemUI equipItem = equipObj.Widget.GetComponent<EquipItemUI>();
            equipItem.SetEquipItemInfo(data.EquipData);
        }

        private void OnRemoveEquipItem(FensaVel.UI.GridLoopItemObject equipObj, FensaVel.UI.LoopItemData itemData)
        {
        }
        #endregion

        #region 刷新物品列表
        /// <summary>
        /// Takes the item keys from ItemInfoList, which maps each item to its count, sorts them,
        /// and skips any item whose count is zero or below. nowIndex counts only placed items, so
        /// skipped items leave no gap. For example, counts 3, 0, 2 fill grid slots 0 and 1.
        /// </summary>
        public void RefreshItemList()
        {
            Dictionary<FensaVel.UI.GridLoopScrollView.GridIndex, FensaVel.UI.LoopItemData> dataNewDic = new Dictionary<FensaVel.UI.GridLoopScrollView.GridIndex, FensaVel.UI.LoopItemData>();
            List<ItemInfo> itemList = User.Me.CurHero.ItemInfoList.Keys.ToList();
            // Dictionary key order is unspecified, so sorting gives a stable display order: jewel
            // boxes first, then by ID.
            itemList.Sort(new ItemComparer());
            int nowIndex = 0;
            for (int i = 0; i < itemList.Count; ++i)
            {
                ItemInfo info = itemList[i];
                if (User.Me.CurHero.ItemInfoList[info] <= 0) continue;
                int x = nowIndex % itemGridLoopScroll.MaxColumn;
                int y = nowIndex / itemGridLoopScroll.MaxColumn;
                FensaVel.UI.LoopItemData itemData = new ItemUI.BagItemData(info);
                dataNewDic.Add(new FensaVel.UI.GridLoopScrollView.GridIndex(x, y), itemData);

                nowIndex++;
            }
            if (dataNewDic.Count == 0)
            {
                bag_empty.SetActive(true);
            }
            else
            {
                bag_empty.SetActive(false);
            }
            itemGridLoopScroll.InitOrReset(dataNewDic, OnInitItemData, OnRemoveItem);
        }

        /// <summary>
        /// Expects BagItemData, the only type RefreshItemList creates for this grid.
        /// </summary>
        private void OnInitItemData(FensaVel.UI.GridLoopItemObject itemObj, FensaVel.UI.LoopItemData itemData)
        {
            ItemUI.BagItemData data = itemData as ItemUI.BagItemData;
            ItemUI icon = itemObj.Widget.GetComponent<ItemUI>();
            icon.SetItemInfo(data.ItemData);
        }
        private void OnRemoveItem(FensaVel.UI.GridLoopItemObject itemObj, FensaVel.UI.LoopItemData itemData)
        {
        }

        #endregion

        #region 刷新时装列表
        /// <summary>
        /// Lays out cells the same row-major way as the equipment list, with one cell per
        /// FashionInfo in BagFashionList.
        /// </summary>
        public void RefreshFashionList()
        {
            Dictionary<FensaVel.UI.GridLoopScrollView.GridIndex, FensaVel.UI.LoopItemData> dataNewDic = new Dictionary<FensaVel.UI.GridLoopScrollView.GridIndex, FensaVel.UI.LoopItemData>();

            List<FashionInfo> fashionlist = User.Me.CurHero.BagFashionList;
            for (int i = 0; i < fashionlist.Count; ++i)
            {
                int x = i % fashionGridLoopScroll.MaxColumn;
                int y = i / fashionGridLoopScroll.MaxColumn;
                var data = fashionlist[i];
                FensaVel.UI.LoopItemData itemData = new FashionItemUI.BagFashionItemData(data);
                dataNewDic.Add(new FensaVel.UI.GridLoopScrollView.GridIndex(x, y), itemData);
            }
            if (dataNewDic.Count == 0)
            {
                bag_empty.SetActive(true);
            }
            else
            {
                bag_empty.SetActive(false);
            }
            fashionGridLoopScroll.InitOrReset(dataNewDic, OnInitFashionData, OnRemoveEquipItem);
        }

        /// <summary>
        /// Expects BagFashionItemData, the only type RefreshFashionList creates.
        /// </summary>
        private void OnInitFashionData(FensaVel.UI.GridLoopItemObject fashionObj, FensaVel.UI.LoopItemData itemData)
        {
            var data = itemData as FashionItemUI.BagFashionItemData;
            FashionItemUI fashionItem = fashionObj.Widget.GetComponent<FashionItemUI>();
            fashionItem.SetFashionItemInfo(data.FashionData);
        }

        private void OnRemoveFashionItem(FensaVel.UI.GridLoopItemObject fashionObj, FensaVel.UI.LoopItemData itemData) { }
        #endregion

        #region 刷新宝石列表
        /// <summary>
        /// First checks whether any bagged or equipped jewel has a count above zero. If none does,
        /// the method shows the empty marker, hides the page and returns early, leaving existing
        /// cells untouched. Otherwise it lays out bag jewels in rows of six from (-287, 260) and
        /// places label_line below those rows. The equipped jewels start below the line, and
        /// leftover pooled cells are hidden at the end.
        /// </summary>
        public void RefreshJewelList()
        {
            bool isEmpty = true;
            foreach (var kvp in Singleton<IxdeZo.Data.JewelManager>.Instance.JewelsBag)
            {
                if (kvp.Value > 0)
                {
                    isEmpty = false;
                    break;
                }
            }
            if (isEmpty)
            {
                foreach (var kvp in Singleton<IxdeZo.Data.JewelManager>.Instance.EquipedJewelList)
                {
                    if (kvp.Value > 0)
                    {
                        isEmpty = false;
                        break;
                    }
                }
            }
            if (isEmpty)
            {
                bag_empty.SetActive(true);
                // Hides the jewel page that SelectPage just activated, so only the empty marker
                // shows.
                page_jewel.SetActive(false);
                return;
            }
            else
            {
                bag_empty.SetActive(false);
                page_jewel.SetActive(true);
            }
            // JewelsBag and EquipedJewelList are keyed by values that index AllJewelList. Those
            // keys are swapped for JewelBaseInfo objects so RefreshDic can match cells by Id.
            Dictionary<JewelBaseInfo, int> TempJewelDic = new Dictionary<JewelBaseInfo, int>();
            foreach (var kvp in Singleton<IxdeZo.Data.JewelManager>.Instance.JewelsBag)
            {
                var jewel = Singleton<IxdeZo.Data.JewelManager>.Instance.AllJewelList[kvp.Key];
                TempJewelDic.Add(jewel, kvp.Value);
            }
            RefreshDic(TempJewelDic, JewelBagsGameobjects);
            Vector3 BagBeginPos = new Vector3(-287, 260, 0);
            for (int i = 0; i < JewelBagsGameobjects.Count; i++)
            {
                // Cells sit 115 apart in x and 135 apart in y. For example, index 7 is column 1,
                // row 1, which gives (-172, 125, 0).
                JewelBagsGameobjects[i].transform.localPosition = BagBeginPos + new Vector3(115 * (i % 6), -135 * (i / 6), 0);
                var jewel = JewelBagsGameobjects[i].thisJewelInfo;
                // jewel is declared inside the loop body, so each closure captures its own cell's
                // info rather than the last one.
                Action clickAction = delegate
                {
                    // Bag cells open the detail popup with Type "Generate", while equipped cells
                    // use "Other".
                    Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("JewelDetailPopup", FensaVel.UI.MMUIHelper.Hash("Type", "Generate", "JewelInfo", jewel));
                };
                JewelBagsGameobjects[i].SetClickDelegate(clickAction);
            }

            int bagRowNum = 0;
            if (JewelBagsGameobjects.Count > 0)
            {
                // This is a ceiling division by six. A count of 6 gives 1 row, 7 gives 2 rows, and
                // 0 leaves 0.
                bagRowNum = ((JewelBagsGameobjects.Count - 1) / 6) + 1;
            }
            // Moves the divider up by one 135-unit row per bag row. For example, 2 rows give y =
            // 280 − 270 = 10.
            label_line.transform.localPosition = new Vector3(0, 280 - bagRowNum * 135);


            Dictionary<JewelBaseInfo, int> TempEquipedDic = new Dictionary<JewelBaseInfo, int>();
            foreach (var kvp in Singleton<IxdeZo.Data.JewelManager>.Instance.EquipedJewelList)
            {
                var jewel = Singleton<IxdeZo.Data.JewelManager>.Instance.AllJewelList[kvp.Key];
                TempEquipedDic.Add(jewel, kvp.Value);
            }
            RefreshDic(TempEquipedDic, JewelEquipedGameobjects);
            // The equipped section starts 90 units below the divider. With 2 bag rows that is y =
            // 190 − 270 = −80.
            Vector3 EquipedBeginPos = new Vector3(-287, 190 - bagRowNum * 135, 0);
            for (int i = 0; i < JewelEquipedGameobjects.Count; i++)
            {
                JewelEquipedGameobjects[i].transform.localPosition = EquipedBeginPos + new Vector3(115 * (i % 6), -135 * (i / 6), 0);
                var jewel = JewelEquipedGameobjects[i].thisJewelInfo;
                Action clickAction = delegate
                {
                    Singleton<FensaVel.UI.MMUIManager>.Instance.OpenWindow("JewelDetailPopup", FensaVel.UI.MMUIHelper.Hash("Type", "Other", "JewelInfo", jewel));
                };
                JewelEquipedGameobjects[i].SetClickDelegate(clickAction);
            }
            // Cells that RefreshDic moved to the pool are still active under jewelList, so they
            // are hidden here.
            for (int i = 0; i < JewelPool.Count; i++)
            {
                JewelPool[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Updates targetList to match the dictionary, but only for jewels that appear in it. A
        /// cell whose jewel Id is absent stays in the list unchanged. A count of zero or below
        /// moves an existing cell to JewelPool. A positive count with no matching cell reuses the
        /// first pooled cell, or instantiates the prefab if the pool is empty.
        /// </summary>
        private void RefreshDic(Dictionary<JewelBaseInfo, int> BagJewelDic, List<JewelItemUI> targetList)
        {
            foreach (var item in BagJewelDic)
            {
                JewelItemUI jewelui = targetList.Find(t => t.thisJewelInfo.Id == item.Key.Id);

                if (jewelui != null)
                {
                    // The count is written before the zero check, so a cell sent to the pool still
                    // holds its final count.
                    jewelui.SetJewelNum(item.Value);
                    if (item.Value <= 0)
                    {
                        targetList.Remove(jewelui);
                        JewelPool.Add(jewelui);
                    }
                }
                else
                {
                    if (item.Value <= 0) continue;
                    if (JewelPool.Count > 0)
                    {
                        JewelItemUI aNewItemUI = JewelPool[0];
                        JewelPool.Remove(aNewItemUI);
                        aNewItemUI.gameObject.SetActive(true);
                        aNewItemUI.SetItemInfo(item.Key, item.Value);
                        targetList.Add(aNewItemUI);
                    }
                    else
                    {
                        GameObject newItem = GameObject.Instantiate(jewelItem);
                        // Assigning transform.parent keeps the world transform, so localScale is
                        // set afterwards to give every new cell the same 0.9 scale.
                        newItem.transform.parent = jewelList;
                        newItem.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                        newItem.GetComponent<JewelItemUI>().SetItemInfo(item.Key, item.Value);
                        // UIDragScrollView is added only when the prefab lacks it, so dragging a
                        // cell scrolls the jewel list.
                        if (newItem.GetComponent<UIDragScrollView>() == null)
                            newItem.AddComponent<UIDragScrollView>();
                        targetList.Add(newItem.GetComponent<JewelItemUI>());
                    }
                }
            }
            // Sorting fixes the order the caller uses for positions, since each cell's index
            // becomes its grid slot.
            targetList.Sort(new JewelItemUI.JewelComparer());
        }

        #endregion

        /// <summary>
        /// Puts jewel boxes first, then sorts by ascending ID. bool.CompareTo ranks false before
        /// true, and the result is negated. For example, (box, ID 9) comes before (not box, ID 2),
        /// which comes before (not box, ID 5).
        /// </summary>
        public class ItemComparer : IComparer<ItemInfo>
        {
            public int Compare(ItemInfo x, ItemInfo y)
            {
                if (x.IsJewelBox.CompareTo(y.IsJewelBox) != 0)
                {
                    return -x.IsJewelBox.CompareTo(y.IsJewelBox);
                }
                return x.ID.CompareTo(y.ID);
            }
        }
	}
}
