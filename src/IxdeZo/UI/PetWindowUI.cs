/*
 * Runs the pet collection window: three fixed slots for the current pets plus a scrolling grid
 * with one card per pet. OnInitialize builds the grid cards once, sized from the AllPetList count,
 * wires the back, cultivate and drawing buttons and subscribes to "Data" messages. OnWindowOpen fills
 * the slots and locks those beyond the slot count, then calls RefreshPet. RefreshPet also runs on
 * GeneratePet, BackPet and UpPet messages. It sorts all pets with PetWindowComparer and gives them
 * to the cards by position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetWindowUI : MMUIBaseWindow
    {
        private GameObject btn_petDrawing, btn_petCultivate;

        private GameObject Pet1, Pet2, Pet3;

        private Transform petPanel;

        /// <summary>
        /// Keys 1 to 3 map to the three slot objects. Every key in CurrentPetSlot must be one of
        /// them, or the dictionary indexer throws.
        /// </summary>
        private Dictionary<int, GameObject> PetSlotDic = new Dictionary<int, GameObject>();
        [SerializeField]
        private GameObject PetItemPrefab;
        private List<GameObject> PetItemList = new List<GameObject>();

        public void Register(string type)
        {
            MessageManager.Instance.AddListener(new MessageDelegate(EventHandler), type);
        }

        public void Obsolete()
        {
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (this.gameObject.activeSelf)
            {
                if (key == "GeneratePet" || key == "BackPet" || key == "UpPet")
                {
                    RefreshPet();
                }
            }
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            GenerateAllPet();

            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject).onClick = ClosePage;
            UIEventListener.Get(btn_petCultivate).onClick = delegate
            {
                // Cultivation is blocked with a short message when there are no current pets.
                if (PetManager.Instance.CurrentPetList.Count == 0)
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_642") });
                    return;
                }
                MMUIManager.Instance.OpenWindow("PetCultivateWindow");
            };
            UIEventListener.Get(btn_petDrawing).onClick = delegate
            {
                // Unlike the tip rows, this also passes "Source" as PetWindow to the store.
                MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash(new object[] { "Page", "Pet", "Source", "PetWindow" }));
            };

            Register("Data");


        }

        public override void OnDestroy()
        {
            MessageManager.Instance.RemoveListener(new MessageDelegate(EventHandler), "Data");
            base.OnDestroy();
        }

        public override void LoadContent()
        {
            btn_petDrawing = MMUIHelper.FindDeepChild(gameObject, "btn_petDrawing").gameObject;
            btn_petCultivate = MMUIHelper.FindDeepChild(gameObject, "btn_petCultivate").gameObject;
            Pet1 = MMUIHelper.FindDeepChild(gameObject, "pet1").gameObject;
            Pet2 = MMUIHelper.FindDeepChild(gameObject, "pet2").gameObject;
            Pet3 = MMUIHelper.FindDeepChild(gameObject, "pet3").gameObject;
            
            petPanel =MMUIHelper.FindDeepChild(gameObject, "petPanel");
            // Dictionary.Add throws on a duplicate key, so LoadContent can add these slot keys
            // only once.
            PetSlotDic.Add(1, Pet1);
            PetSlotDic.Add(2, Pet2);
            PetSlotDic.Add(3, Pet3);
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            foreach (KeyValuePair<int, PetInfo> item in PetManager.Instance.CurrentPetSlot)
            {
                PetSlotDic[item.Key].GetComponent<PetDicItemUI>().SetPet(item.Value);
            }

            foreach (KeyValuePair<int, GameObject> item in PetSlotDic)
            {
                // Slot k is unlocked when k is no more than the number of entries in
                // CurrentPetSlot. For example, with 2 entries slots 1 and 2 unlock and slot 3 is
                // locked.
                if (item.Key <= PetManager.Instance.CurrentPetSlot.Count)
                {
                    item.Value.GetComponent<PetDicItemUI>().isLocked = false;
                }
                else
                {
                    item.Value.GetComponent<PetDicItemUI>().isLocked = true;
                }
                item.Value.GetComponent<PetDicItemUI>().RefreshUI();
            }
            RefreshPet();
        }

        public void GenerateAllPet()
        {

            if (PetItemList.Count > 0)
            {
                for (int i = 0; i < PetItemList.Count; i++)
                {
                    Destroy(PetItemList[i]);
                }
            }
            for (int i = 0; i < PetManager.Instance.AllPetList.Count; i++)
            {
                GameObject o = Instantiate(PetItemPrefab) as GameObject;
                o.transform.parent = petPanel;
                o.transform.localScale = Vector3.one;
                // Two columns 340 apart, and rows 170 apart going down. i=0 goes to (-170,-273),
                // i=1 to (170,-273), i=2 to (-170,-443) and i=3 to (170,-443).
                o.transform.localPosition = new Vector3(-170, -273, 0) + new Vector3((i % 2) * 340, -(i / 2 * 170), 0);
                // UIDragScrollView lets a drag that starts on a card scroll the panel.
                o.AddComponent<UIDragScrollView>();
                PetItemList.Add(o);
            }


        }

        public void RefreshPet()
        {
            foreach (KeyValuePair<int, PetInfo> item in PetManager.Instance.CurrentPetSlot)
            {
                PetSlotDic[item.Key].GetComponent<PetDicItemUI>().SetPet(item.Value);
            }

            List<PetInfo> tempList = new List<PetInfo>();
            foreach (KeyValuePair<int, PetInfo> temp in PetManager.Instance.AllPetList)
            {
                tempList.Add(temp.Value);
            }
            tempList.Sort(new PetWindowComparer());


            // Card i shows the i-th pet in sort order. tempList must be at least as long as
            // PetItemList, or the index goes out of range.
            for (int i = 0; i < PetItemList.Count; i++)
            {
                PetItemList[i].GetComponent<PetBookItemUI>().SetPet(tempList[i]);
            }

        }

        public void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("PetWindow");

            // Closing this window also opens the castle window.
            MMUIManager.Instance.OpenWindow("CastleWindow");
        }

        public class PetWindowComparer : IComparer<PetInfo>
        {
            /// <summary>
            /// Pets with a star-up available come first, because the negated bool compare puts true
            /// before false. Next come pets with a level-up available, then higher CurrentPetState,
            /// and finally ascending ThisQuality. For example, x with a star-up and y without gives
            /// CompareTo 1, negated to -1, so x sorts first.
            /// </summary>
            public int Compare(PetInfo x, PetInfo y)
            {
                if (x.IsPetStarAvailable.CompareTo(y.IsPetStarAvailable) != 0)
                    return -x.IsPetStarAvailable.CompareTo(y.IsPetStarAvailable);

                if (x.IsPetLevelAvailable.CompareTo(y.IsPetLevelAvailable) != 0)
                    return -x.IsPetLevelAvailable.CompareTo(y.IsPetLevelAvailable);

                if (x.CurrentPetState.CompareTo(y.CurrentPetState) != 0)
                    return -x.CurrentPetState.CompareTo(y.CurrentPetState);

                return x.ThisQuality.CompareTo(y.ThisQuality);
            }
        }
    }
}
