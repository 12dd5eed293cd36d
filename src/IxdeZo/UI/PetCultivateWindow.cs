/*
 * Drives the pet cultivation screen: a row of head icons for every owned pet, plus the selected
 * pet's 3D model, name, rank, power and stars. Tabbed pages sit below, and each tab button carries
 * a PageType that selects one item page and one detail page. ChoosePet sets CurrentPet and
 * ChoosePage sets CurrentType, and each hands CurrentPet to the pages matching CurrentType.
 * Messages on the "Data" channel trigger effects, sound and a refresh of the header and the two
 * active pages, while NewLogicManager events update the level/star badge. Pet models are loaded
 * once per PetID and cached in PetsModelDic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using UICamera = FensaVel.UI.UICamera;
using FensaVel;
using FensaVel.Guider;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetCultivateWindow : MMUIBaseWindow
    {

        private GameObject btn_back;
        private UILabel label_petName;
        private UILabel label_power;
        private GameObject stars;
        private Transform PetList;
        private Wellavia.DragModel petBg;
        private Transform contentBg;
        private GameObject btn_reborn;

        private GameObject rank_sprite;
        private UILabel label_rank;

        [SerializeField]
        private GameObject haveNew;
        [SerializeField]
        private GameObject SkillHaveNew;

        /// <summary>
        /// Item and detail pages are paired with tab buttons through PageType values read from
        /// BasePetItemPage, BasePetDetailPage and PetButtonToggle components.
        /// </summary>
        [SerializeField]
        private GameObject[] itemPages;
        [SerializeField]
        private GameObject[] detailPages;
        [SerializeField]
        private GameObject[] buttons;
        [SerializeField]
        private GameObject[] pets;

        [SerializeField]
        private GameObject washLock;
        [SerializeField]
        private GameObject refineLock;
        [SerializeField]
        private AudioSource levelUpSound;

        /// <summary>
        /// Set only by ChoosePet; RefreshUI and the badge updates dereference it, so a pet must be
        /// chosen first.
        /// </summary>
        private Data.PetInfo CurrentPet;
        /// <summary>
        /// Tab type last chosen by ChoosePage; ChoosePet and EventHandler use it to find the
        /// visible pages.
        /// </summary>
        private PageType CurrentType;

        private Dictionary<int, GameObject> PetsModelDic = new Dictionary<int, GameObject>();

        [SerializeField]
        private GameObject PetHead;

		[SerializeField]
		private GameObject LevelUpEffect;

        /// <summary>
        /// Head icons in the same order as PetManager.CurrentPetList; RefreshUI pairs them by
        /// index.
        /// </summary>
        private List<GameObject> PetHeadList = new List<GameObject>();

        /// <summary>
        /// Subscribes EventHandler to the given message type; OnInitialize calls it with "Data",
        /// the same type OnDestroy removes.
        /// </summary>
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(new Data.MessageDelegate(EventHandler), type);
        }

        public void Obsolete()
        {

        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Messages arriving while the window is hidden are dropped; OnWindowOpen rebuilds the
            // heads, selection and pages when it is shown again.
            if (gameObject.activeSelf == false) return;
            if (key == "PetUpOneLevel")
            {
                ShowLevelUp();
            }

            // The checks are independent ifs, so one key can hit several: "PetStarUp" plays the
            // effect, shows the star-up popup and also refreshes below.
            if (key == "PetStarUp")
            {
                ShowLevelUp();
                // For this key the payload must carry "oldValue" and "newValue" as PetInfo; for
                // "PetSkillUp" they must be PetSkillInfo.
                PetUIUtil.ShowPetStarUp((IxdeZo.Data.PetInfo)hash["oldValue"], (IxdeZo.Data.PetInfo)hash["newValue"]);
            }

            if (key == "WashPetAttribute" || key == "RefinePetAttribute")
            {
                levelUpSound.Play();
            }

            // Each of these keys refreshes the header and then only the item and detail pages
            // whose type equals CurrentType. Other pages are updated only when ChoosePage or
            // ChoosePet next passes them the pet.
            if (key == "PetStarUp" || key == "GeneratePet" || key == "SelectAttri" || key == "WashPetAttribute" || key == "RefinePetAttribute"
                 || key == "PetSkillUp" || key == "PetLevelUp" || key == "PetLevelUpOne" || key == "RebornPet" || key == "BuyFeed" || key == "PetRankUp")
            {
                RefreshUI();
                foreach (GameObject go in itemPages)
                {
                    if (go.GetComponent<BasePetItemPage>().ThePageType == CurrentType)
                    {
                        go.GetComponent<BasePetItemPage>().RefreshUI();
                    }
                }
                foreach (GameObject go in detailPages)
                {
                    if (go.GetComponent<BasePetDetailPage>().thePageType == CurrentType)
                    {
                        go.GetComponent<BasePetDetailPage>().RefreshUI();
                    }
                }
            }
            if (key == "PetSkillUp")
            {
                SkillHaveNew.SetActive(CurrentPet.IsPetSkillAvailable);
                PetUIUtil.ShowPetSkillUp((PetSkillInfo)hash["oldValue"], (PetSkillInfo)hash["newValue"]);
            }
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            foreach (GameObject go in buttons)
            {
                UIEventListener.Get(go).onClick = ChoosePage;
            }
            UIEventListener.Get(btn_back).onClick = ClosePage;

            Register("Data");
            // Unsubscribed in OnDestroy together with the message listener.
            IxdeZo.Data.NewLogicManager.Instance.NewLogicEvent += RefreshNewLogic;

            UIEventListener.Get(btn_reborn).onClick = RebornPet;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            IxdeZo.Data.NewLogicManager.Instance.NewLogicEvent -= RefreshNewLogic;
            Singleton<MessageManager>.Instance.RemoveListener(new Data.MessageDelegate(EventHandler), "Data");
        }

        public override void LoadContent()
        {
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            label_petName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_petName");
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
            stars = MMUIHelper.FindDeepChild(gameObject, "stars").gameObject;
            PetList = MMUIHelper.FindDeepChild(gameObject, "PetList");
            petBg = MMUIHelper.FindDeepChild<Wellavia.DragModel>(gameObject, "petBg");
            contentBg = MMUIHelper.FindDeepChild(gameObject, "contentBg");
            btn_reborn = MMUIHelper.FindDeepChild(gameObject, "btn_reborn").gameObject;
            rank_sprite = MMUIHelper.FindDeepChild(gameObject, "rank_sprite").gameObject;
            label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
        }

		/// <summary>
		/// Spawns the level-up effect under contentBg at (0, -50, 0) with unit scale. The sound
		/// comes from the same AudioSource used for wash and refine messages.
		/// </summary>
		[com.alriro.lib.core.Button()]
		public void ShowLevelUp()
		{
			GameObject effect = MonoBehaviour.Instantiate(LevelUpEffect) as GameObject;
			effect.transform.parent = contentBg.transform;
			effect.transform.localScale = Vector3.one;
			effect.transform.localPosition = new Vector3 (0, -50, 0);
            levelUpSound.Play();
		}

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Heads are rebuilt first because both branches below pick from PetHeadList.
            RefreshPetIcon();
            if (hash.Contains("PetInfo"))
            {
                PetInfo tempInfo = hash["PetInfo"] as PetInfo;
                for (int i = 0; i < PetHeadList.Count; i++)
                {
                    // Matches by PetID rather than by reference; if no head matches, CurrentPet
                    // keeps its value from an earlier selection.
                    if (PetHeadList[i].GetComponent<PetHeadUI>().thisPet.PetID == tempInfo.PetID)
                    {
                        ChoosePet(PetHeadList[i]);
                        break;
                    }
                }
            }
            else
            {
                // Without a requested pet the first head is chosen, which needs at least one owned
                // pet.
                ChoosePet(PetHeadList[0]);
            }

            // Each lock overlay shows while its module is missing from the unlocked list, and its
            // label shows the stage that unlocks it.
            washLock.SetActive(!GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.PetWash));
            refineLock.SetActive(!GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.PetRefine));
            washLock.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.PetWash].UnlockStage.ToString());
            refineLock.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.PetRefine].UnlockStage.ToString());

            // Always reopens on the first tab; this runs after ChoosePet so the pages receive the
            // newly chosen pet.
            ChoosePage(buttons[0]);

            RefreshUI();

            haveNew.SetActive(CurrentPet.IsPetLevelAvailable || CurrentPet.IsPetStarAvailable);
            SkillHaveNew.SetActive(CurrentPet.IsPetSkillAvailable);
        }

        /// <summary>
        /// Destroys old heads, then builds one per owned pet. Each head gets a button, a collider
        /// sized to its widget and drag-to-scroll support, and its click is wired to ChoosePet.
        /// </summary>
        public void RefreshPetIcon()
        {
            MMUIHelper.DestroyAllChildren(PetList);
            PetHeadList.Clear();
            if (PetManager.Instance.CurrentPetList.Count == 0) return;
            for (int i = 0; i < PetManager.Instance.CurrentPetList.Count; i++)
            {
                GameObject go = GameObject.Instantiate(PetHead) as GameObject;
                go.transform.parent = PetList;
                go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                // Heads are 120 units apart from x = -266: -266, -146, -26 and so on, with the
                // sixth landing at 334.
                go.transform.localPosition = new Vector3(-266f, 0f, 0f) + new Vector3(120f * i, 0f, 0f);
                go.AddComponent<UIButton>();
                BoxCollider bc = go.AddComponent<BoxCollider>();
                UIWidget uiwidget = go.GetComponent<UIWidget>();
                bc.size = new Vector3(uiwidget.width * 1f, uiwidget.height * 1f, 0f);
                go.AddComponent<UIDragScrollView>();
                go.GetComponent<PetHeadUI>().SetPet(IxdeZo.Data.PetManager.Instance.CurrentPetList[i]);
                UIEventListener.Get(go).onClick = ChoosePet;
                PetHeadList.Add(go);
            }
            // Scrolling is enabled only with six or more heads; five or fewer stay fixed.
            if (PetHeadList.Count < 6)
            {
                PetList.GetComponent<UIScrollView>().enabled = false;
            }
            else
            {
                PetList.GetComponent<UIScrollView>().enabled = true;
            }
        }

        public void RefreshUI()
        {
            label_petName.text = CurrentPet.LocalName;
            rank_sprite.gameObject.SetActive(CurrentPet.HasRank);
            label_rank.text = CurrentPet.PetRank.ToString();
            label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", ": " + CurrentPet.FightPower.ToString());
            stars.GetComponent<PetStarHelper>().CreateStar((int)CurrentPet.CurrentStar);
            // Re-binds each head to the pet at the same index in CurrentPetList, so the two lists
            // must keep the same length and order.
            if (PetHeadList.Count > 0 && PetHeadList != null)
            {
                for (int i = 0; i < PetHeadList.Count; i++)
                {
                    PetHeadList[i].GetComponent<PetHeadUI>().SetPet(PetManager.Instance.CurrentPetList[i]);
                }
            }
        }

        /// <summary>
        /// Deactivates all toggles and pages, marks the clicked toggle and takes its PageType. It
        /// then activates the first detail page and first item page of that type and passes them
        /// CurrentPet.
        /// </summary>
        public void ChoosePage(GameObject btn)
        {
            foreach (GameObject go in buttons)
            {
                go.GetComponent<PetButtonToggle>().SetActive(false);
            }
            foreach (GameObject go in itemPages)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in detailPages)
            {
                go.SetActive(false);
            }
            btn.GetComponent<PetButtonToggle>().SetActive(true);
            CurrentType = btn.GetComponent<PetButtonToggle>().TheButtonType;
            foreach (GameObject go in detailPages)
            {
                if (go.GetComponent<BasePetDetailPage>().thePageType == CurrentType)
                {
                    if (go.activeSelf == false) go.SetActive(true);
                    go.GetComponent<BasePetDetailPage>().SetPet(CurrentPet);
                    break;
                }
            }
            foreach (GameObject go in itemPages)
            {
                if (go.GetComponent<BasePetItemPage>().ThePageType == CurrentType)
                {
                    if (go.activeSelf == false) go.SetActive(true);
                    go.GetComponent<BasePetItemPage>().SetPet(CurrentPet);
                    break;
                }
            }
        }

        /// <summary>
        /// Marks only the clicked head, makes its pet current, swaps the visible model and
        /// refreshes the header. It then hands the pet to the pages of the current tab and updates
        /// both badges.
        /// </summary>
        public void ChoosePet(GameObject btn)
        {
            foreach (GameObject go in PetHeadList)
            {
                go.GetComponent<PetHeadUI>().SetActive(false);
            }
            CurrentPet = btn.GetComponent<PetHeadUI>().thisPet;
            btn.GetComponent<PetHeadUI>().SetActive(true);
            foreach (KeyValuePair<int, GameObject> pair in PetsModelDic)
            {
                pair.Value.SetActive(false);
            }
            GameObject showPet = ShowPet(CurrentPet);
            petBg.DragedModel = showPet;
            showPet.GetComponent<PetMaterialCpt>().SetMaterial((int)CurrentPet.ColorType);
            // Flyers face 150 degrees around Y and other move types -180, as in the detail popup.
            if (CurrentPet.PetMoveType == IxdeZo.Data.PetMoveType.Fly)
            {
                showPet.transform.localEulerAngles = new Vector3(0f, 150f, 0f);
            }
            else
            {
                showPet.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
            }
            RefreshUI();
            foreach (GameObject go in detailPages)
            {
                if (go.GetComponent<BasePetDetailPage>().thePageType == CurrentType)
                {
                    if (go.activeSelf == false) go.SetActive(true);
                    go.GetComponent<BasePetDetailPage>().SetPet(CurrentPet);
                    break;
                }
            }
            foreach (GameObject go in itemPages)
            {
                if (go.GetComponent<BasePetItemPage>().ThePageType == CurrentType)
                {
                    if (go.activeSelf == false) go.SetActive(true);
                    go.GetComponent<BasePetItemPage>().SetPet(CurrentPet);
                    break;
                }
            }
            haveNew.SetActive(CurrentPet.IsPetLevelAvailable || CurrentPet.IsPetStarAvailable);
            SkillHaveNew.SetActive(CurrentPet.IsPetSkillAvailable);
        }

        /// <summary>
        /// Same caching as the detail popup but with its own placement: flyers at (0, -96, -100)
        /// with scale 440, others at (0, -160, -100) with scale 350.
        /// </summary>
        private GameObject ShowPet(PetInfo thisPet)
        {
            if (PetsModelDic.ContainsKey(thisPet.PetID) && PetsModelDic[thisPet.PetID] != null)
            {
                PetsModelDic[thisPet.PetID].SetActive(true);
            }
            else
            {
                string resourceName = "PetModel\\p" + thisPet.PetID.ToString();
                GameObject go = MonoBehaviour.Instantiate(ResourcesGetHelper.GetResource(resourceName)) as GameObject;
                MMUIHelper.SetLayer(go, 5);
                go.transform.SetParent(petBg.transform);
                if (thisPet.PetMoveType == PetMoveType.Fly)
                {
                    go.transform.localPosition = new Vector3(0, -96, -100);
                    go.transform.localScale = new Vector3(440, 440, 440);
                }
                else 
                {
                    go.transform.localPosition = new Vector3(0, -160, -100);
                    go.transform.localScale = new Vector3(350, 350, 350);
                }
                PetsModelDic.Add(thisPet.PetID, go);
            }
            return PetsModelDic[thisPet.PetID];
        }

        /// <summary>
        /// Going back always returns to the "PetWindow" window.
        /// </summary>
        public void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("PetCultivateWindow");
            MMUIManager.Instance.OpenWindow("PetWindow");
        }

        public void RefreshNewLogic(string key)
        {
            // Only "NewPet" is handled; it recomputes the level/star badge for the current pet.
            if (key == "NewPet")
            {
                haveNew.SetActive(CurrentPet.IsPetLevelAvailable || CurrentPet.IsPetStarAvailable);
            }
        }

        private void RebornPet(GameObject btn)
        {
            // Guards against the button being used before any pet was chosen.
            if (CurrentPet == null)
            {
                return;
            }
            MMUIManager.Instance.OpenWindow("PetRebornPopup", MMUIHelper.Hash("Pet", CurrentPet));
        }
    }
}
