/*
 * Runs the sign-up reward window: a grid of daily prizes and a progress bar toward the next
 * cumulative (total) prize. Prize data and progress live in the SignUpManager singleton, including
 * the isUIInitialized flag, which decides whether opening the window builds the grid from prefabs
 * or only restyles the objects already built. The buttons call SignUpManager directly. The
 * manager's "GetASignUpPrize", "GetATotalSignUpPrize" and "ChangeANewPrizeLabel" messages on the
 * "Data" channel then come back through EventHandler, which refreshes the grid, the bar or both.
 * LoadContent finds the controls by name, and OnInitialize binds their click handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Data;
using FensaVel.UI;
namespace IxdeZo.UI
{
    public class SignUpWindowUI :MMUIBaseWindow
    {
        /// <summary>
        /// Prefabs, one per reward type, that InitializePrizeGrid clones into the grid.
        /// </summary>
        public GameObject PrizeItemGold;
        public GameObject PrizeItemDiamond;
        public GameObject PrizeItemHonor;
        public GameObject PrizeItemGeniusFrag;
        public GameObject PrizeItemJewel;
        public GameObject PrizeItemPetFrag;
        public GameObject PrizeItemEquip;
        public GameObject PrizeItemItem;
        public GameObject PrizeItem6;
        /// <summary>
        /// Local position of the first grid cell. Each following cell is offset by prizeGridDeltaX
        /// to the right, and each following row by prizeGridDeltaY downward.
        /// </summary>
        public Vector3 PrizeGridInitialPosition = new Vector3(-222,260,0);
        private float prizeGridDeltaX = 114.0f;
        private float prizeGridDeltaY = 114.0f;
        /// <summary>
        /// Grid objects in the order they were created. Its indices are compared with
        /// CurrentSignUpPositionID when styling cells.
        /// </summary>
        public List<GameObject> prizeObjectList = new List<GameObject>();
        private List<GameObject> prizeButtonList = new List<GameObject>();
        private GameObject TotalPrizeTargetLabel;
        private GameObject CurrentTotalPrizeLabel;
        private GameObject TotalPrizeBar;
        private GameObject TotalPrizeChest;
        
        private GameObject GetTotalPrizeButton;
        private GameObject GetPrizeButton;
        private GameObject CloseButton;
        
        private GameObject TestButton;
        /// <summary>
        /// Subscribes EventHandler to the given message channel; OnInitialize uses it with "Data".
        /// </summary>
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler,type);
        }
        
        public void Obsolete()
        {
            
        }
        /// <summary>
        /// The three keys are checked one after another rather than with else-if, so a key is
        /// matched by at most one branch. A daily prize, or a new prize label, refreshes the grid
        /// and the bar; a total prize refreshes only the bar.
        /// </summary>
        public void EventHandler(string key,Hashtable hash)
        {
          if (key == "GetASignUpPrize")
            {
               RefreshPrizeGrid();
               RefreshTotalPrizeBar();
            }
            if(key=="GetATotalSignUpPrize")
            {
              RefreshTotalPrizeBar();
            }
            if(key=="ChangeANewPrizeLabel")
            {
                RefreshPrizeGrid();
               RefreshTotalPrizeBar();
            }
        }
        public override void OnInitialize()
        {
            base.OnInitialize();
            // The click bindings below use the objects LoadContent found, so they depend on
            // LoadContent having run first.
            Register("Data");
            UIEventListener.Get(GetTotalPrizeButton).onClick = OnTotalPrizeButtonClick;
            UIEventListener.Get(GetPrizeButton).onClick = OnCurrentPrizeGetClick;
            UIEventListener.Get(CloseButton).onClick = OnClosePageButtonClick;
            UIEventListener.Get(TestButton).onClick = OnTestButtonClick;
            UIEventListener.Get(TotalPrizeChest).onClick = OnTotalChestClick;
              
        }
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The flag is kept on the manager singleton, so once a grid has been built, later
            // openings only restyle the existing objects instead of instantiating them again.
            if (!Singleton<SignUpManager>.Instance.isUIInitialized)
            {
                InitializePrizeGrid();
            }
            else
                RefreshPrizeGrid();
            
            RefreshTotalPrizeBar();
        }
        

        /// <summary>
        /// Restyles each built cell from the current position in the sign-up sequence. For example,
        /// with CurrentSignUpPositionID = 3, cells 0 to 2 keep the already-got tip, cell 3 loses it
        /// and gets the ChooseK highlight, and cells from 4 on lose the tip without a highlight.
        /// </summary>
        public void RefreshPrizeGrid()
        {
            SignUpPrizeItemUI prizeUI = new SignUpPrizeItemUI();
            for (int i = 0; i < prizeObjectList.Count; i++)
            {
                // The collider is re-enabled on every cell, so every cell can be clicked whatever
                // its state.
                prizeObjectList[i].GetComponent<BoxCollider>().enabled = true;
                prizeUI = prizeObjectList[i].GetComponent<SignUpPrizeItemUI>();
                prizeUI.SetAlreadyGetTip(true);
                prizeUI.ChooseK.SetActive(false);
                // The tip is set to true above and cleared here for the current cell and the cells
                // after it, so only earlier cells end up marked as already got.
                if (i >= Singleton<SignUpManager>.Instance.CurrentSignUpPositionID)
                {
                    prizeUI.SetAlreadyGetTip(false);
                }
                if (i == Singleton<SignUpManager>.Instance.CurrentSignUpPositionID)
                {
                    prizeUI.ChooseK.SetActive(true);
                    prizeObjectList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        /// <summary>
        /// Rebuilds the grid from scratch. Old cell objects are destroyed and the list is cleared,
        /// then one cell is cloned per entry in SignUpPrizeList and styled the same way as in
        /// RefreshPrizeGrid. Finally the manager's isUIInitialized is set.
        /// </summary>
        public void InitializePrizeGrid()
        {
            SignUpPrizeItemUI prizeUI = new SignUpPrizeItemUI();
            for (int i = 0; i < prizeObjectList.Count; i++)
            {
                Destroy(prizeObjectList[i]);
            }
            prizeObjectList.Clear();
            // The loop index i is both the cell's grid position and its ItemID, and i + 1 is the
            // number shown on the cell. For example, the tenth prize has i = 9 and shows "10".
            for (int i = 0; i < Singleton<SignUpManager>.Instance.SignUpPrizeList.Count;i++)
            {
                // Only the types listed below get a cell. An entry whose type matches no case gets
                // no object and is not added to prizeObjectList.
                switch (Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeType)
                {
                    case CommonRewardType.Gold:
                      
                        GameObject Gold = GameObject.Instantiate(PrizeItemGold);
                        PubItemInQueue(Gold,i);
                        prizeUI = Gold.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        prizeObjectList.Add(Gold);
                        prizeUI.ItemID = i;
                        break;
                    case CommonRewardType.Diamond:
                        GameObject Dia = GameObject.Instantiate(PrizeItemDiamond);
                        PubItemInQueue(Dia, i);
                        prizeUI = Dia.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        prizeObjectList.Add(Dia);
                        prizeUI.ItemID = i;
                        break;
                    case CommonRewardType.Honour:
                        GameObject Honor = GameObject.Instantiate(PrizeItemHonor);
                        PubItemInQueue(Honor, i);
                        prizeUI = Honor.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        prizeObjectList.Add(Honor);
                        prizeUI.ItemID = i;
                        break;
                    case CommonRewardType.Item:
                        GameObject Item = GameObject.Instantiate(PrizeItemItem);
                        PubItemInQueue(Item, i);
                        prizeUI = Item.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        // Item, genius-fragment, jewel and pet-fragment cells also take their icon
                        // and frame sprites from the prize's prizeID. Gold, diamond and honour
                        // cells keep the look of their prefab.
                        prizeUI.PrizeItemIcon.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(Singleton<ItemManager>.Instance.GetItemInfoByID(Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID));
                        prizeUI.PrizeItemIconFrame.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(Singleton<ItemManager>.Instance.GetItemInfoByID(Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID));
                        prizeObjectList.Add(Item);

                        prizeUI.ItemID = i;
                        break;
                    case CommonRewardType.GeniusFrag:
                        GameObject GeniusFrag = GameObject.Instantiate(PrizeItemGeniusFrag);
                       
                        PubItemInQueue(GeniusFrag, i);
                        prizeUI = GeniusFrag.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        prizeUI.PrizeItemIcon.GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusIconSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID));
                        prizeUI.PrizeItemIconFrame.GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusFrameSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID));
                        prizeObjectList.Add(GeniusFrag);
                        prizeUI.ItemID = i;
                        break;
                    case CommonRewardType.Jewel:
                        GameObject Jewel = GameObject.Instantiate(PrizeItemJewel);
                        PubItemInQueue(Jewel, i);
                        prizeUI = Jewel.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        // Jewel and pet lookups index AllJewelList and AllPetList directly with
                        // prizeID, whereas items and genius use ID lookup methods.
                        prizeUI.PrizeItemIcon.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelSpriteName(Singleton<JewelManager>.Instance.AllJewelList[Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID]);
                        prizeUI.PrizeItemIconFrame.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelFrameName(Singleton<JewelManager>.Instance.AllJewelList[Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID]);
                        prizeObjectList.Add(Jewel);
                        prizeUI.ItemID = i;
                        break;
                    case CommonRewardType.PetFrag:
                        GameObject PetFrag = GameObject.Instantiate(PrizeItemPetFrag);
                        PubItemInQueue(PetFrag, i);
                        prizeUI = PetFrag.GetComponent<SignUpPrizeItemUI>();
                        prizeUI.IDLabel.GetComponent<UILabel>().text = (i + 1).ToString();
                        prizeUI.NameLabel.GetComponent<UILabel>().text = string.Empty;
                        prizeUI.PrizeItemIcon.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetIconName(Singleton<PetManager>.Instance.AllPetList[Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID]);
                        prizeUI.PrizeItemIconFrame.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetFrameName(Singleton<PetManager>.Instance.AllPetList[Singleton<SignUpManager>.Instance.SignUpPrizeList[i].prizeID]);
                        prizeObjectList.Add(PetFrag);
                        prizeUI.ItemID = i;
                        break;
                   
                }
            }
            // This loop is the same styling pass as RefreshPrizeGrid, applied to the cells just
            // created.
            for (int i = 0; i < prizeObjectList.Count; i++)
            {
                prizeObjectList[i].GetComponent<BoxCollider>().enabled = true;
                prizeUI = prizeObjectList[i].GetComponent<SignUpPrizeItemUI>();
                prizeUI.SetAlreadyGetTip(true);
                prizeUI.ChooseK.SetActive(false);
                if (i >= Singleton<SignUpManager>.Instance.CurrentSignUpPositionID)
                {
                    prizeUI.SetAlreadyGetTip(false);
                }
                if (i == Singleton<SignUpManager>.Instance.CurrentSignUpPositionID)
                {
                    prizeUI.ChooseK.SetActive(true);
                    prizeObjectList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
            // Set after the grid is built, so the next OnWindowOpen takes the refresh-only path.
            Singleton<SignUpManager>.Instance.isUIInitialized = true;

        }
       
        /// <summary>
        /// Places a cell in a five-column grid: the column is ID modulo 5 (written as ID - ID / 5 *
        /// 5) and the row is ID / 5. For example, ID 7 gives column 2 and row 1, so the cell is at
        /// (-222 + 2*114, 260 - 1*114) = (6, 146).
        /// </summary>
        public void PubItemInQueue(GameObject item, int ID)
        {
            int xId = ID - ID / 5 * 5;
            int yId = ID / 5;
            // The cell is parented under "PrizesGrid" before its scale and local position are set,
            // so both are applied in that grid's space.
            item.transform.parent = MMUIHelper.FindDeepChild(gameObject, "PrizesGrid");
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(PrizeGridInitialPosition.x + xId * prizeGridDeltaX, PrizeGridInitialPosition.y - yId * prizeGridDeltaY, 0);
        }

       
        /// <summary>
        /// Reads the total prize at CurrentTotalSignUpPositionID and shows progress toward it. For
        /// example, with TotalSignUpCount 3 and signUpTimeNeeded 7, the text reads "3/7", the
        /// target reads "7" and the bar fills to 3/7 ≈ 0.43.
        /// </summary>
        public void RefreshTotalPrizeBar()
        {
            CurrentTotalPrizeLabel.GetComponent<UILabel>().text = Singleton<SignUpManager>.Instance.TotalSignUpCount.ToString() + "/" + Singleton<SignUpManager>.Instance.TotalSignUpPrizeList[Singleton<SignUpManager>.Instance.CurrentTotalSignUpPositionID].signUpTimeNeeded.ToString();
            TotalPrizeTargetLabel.GetComponent<UILabel>().text = Singleton<SignUpManager>.Instance.TotalSignUpPrizeList[Singleton<SignUpManager>.Instance.CurrentTotalSignUpPositionID].signUpTimeNeeded.ToString();
            // Both values are cast to float before dividing, so the fill is fractional rather than
            // integer division.
            TotalPrizeBar.GetComponent<UISprite>().fillAmount=(float)Singleton<SignUpManager>.Instance.TotalSignUpCount/(float)Singleton<SignUpManager>.Instance.TotalSignUpPrizeList[Singleton<SignUpManager>.Instance.CurrentTotalSignUpPositionID].signUpTimeNeeded;
            // The chest and button sprites are chosen from IsTotalPrizeAvailable, one pair when a
            // total prize can be claimed and another pair otherwise.
            if (Singleton<SignUpManager>.Instance.IsTotalPrizeAvailable())
            {
                TotalPrizeChest.GetComponent<UISprite>().spriteName = "4.1_3_1";
                GetTotalPrizeButton.GetComponent<UISprite>().spriteName = "4.1_button_3_2";
            }
            else
            {
                TotalPrizeChest.GetComponent<UISprite>().spriteName = "4.1_3_2";
                GetTotalPrizeButton.GetComponent<UISprite>().spriteName = "4.1_button_3_1";
            }
        }
        /// <summary>
        /// Only asks the manager to grant the prize; the display updates when the manager's
        /// "GetATotalSignUpPrize" message reaches EventHandler.
        /// </summary>
        void OnTotalPrizeButtonClick(GameObject button)
        {
            Singleton<SignUpManager>.Instance.GetATotalSignUpPrize();
        }
        /// <summary>
        /// Opens a preview of the current total prize as a single diamond reward whose amount is
        /// that prize's prizeValue, passed to ChestHintPopup under "RewardList".
        /// </summary>
        void OnTotalChestClick(GameObject button)
        {
             CommonRewardData prize1 = new CommonRewardData(CommonRewardType.Diamond, Singleton<SignUpManager>.Instance.TotalSignUpPrizeList[Singleton<SignUpManager>.Instance.CurrentTotalSignUpPositionID].prizeValue);
            List<CommonRewardData> prizeList = new List<CommonRewardData>();
            prizeList.Add(prize1);
            Singleton<MMUIManager>.Instance.OpenWindow("ChestHintPopup", MMUIHelper.Hash("RewardList", prizeList));
        }
         void OnClosePageButtonClick(GameObject button)
         {
             Singleton<MMUIManager>.Instance.CloseWindow("SignUpWindow");
         }
         /// <summary>
         /// As with the total prize, the grid and bar refresh only when the manager's
         /// "GetASignUpPrize" message comes back.
         /// </summary>
         void OnCurrentPrizeGetClick(GameObject button)
         {
             Singleton<SignUpManager>.Instance.GetASignUpPrize();

         }
         /// <summary>
         /// Asks the manager to move on to a new day.
         /// </summary>
         void OnTestButtonClick(GameObject button)
         {
             Singleton<SignUpManager>.Instance.ChangeToANewDay();
         }

         /// <summary>
         /// Finds the controls by name anywhere under this window. TotalPrizeBar is the
         /// "ForeGround" sprite whose fillAmount RefreshTotalPrizeBar sets.
         /// </summary>
         public override void LoadContent()
         {
             TotalPrizeTargetLabel = MMUIHelper.FindDeepChild(gameObject, "totalText").gameObject;
             CurrentTotalPrizeLabel = MMUIHelper.FindDeepChild(gameObject, "progressText").gameObject;
             TotalPrizeBar = MMUIHelper.FindDeepChild(gameObject, "ForeGround").gameObject;
                 
            
             GetTotalPrizeButton = MMUIHelper.FindDeepChild(gameObject, "TotalPrizeButton").gameObject;
             GetPrizeButton = MMUIHelper.FindDeepChild(gameObject, "SignUpButton").gameObject;
             CloseButton = MMUIHelper.FindDeepChild(gameObject, "CloseButton").gameObject;

             TestButton = MMUIHelper.FindDeepChild(gameObject, "TestButton").gameObject;
             TotalPrizeChest = MMUIHelper.FindDeepChild(gameObject, "ChestIcon").gameObject;
         }

    }

}
