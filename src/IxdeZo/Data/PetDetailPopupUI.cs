/*
 * Shows a popup for one pet: a draggable 3D model, fragment progress toward the next star, its
 * first skill, and one tip row per acquisition source. It also has a button that either stars up
 * an owned pet or creates an unowned one. OnWindowOpen takes the PetInfo from the open hash and
 * then calls RefreshUI and CreateTips, which both read ThisPetInfo, so that field must be set
 * before they run. Loaded models are cached per PetID and only hidden between openings, so
 * reopening for a pet already shown reuses its instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using FensaVel;

namespace IxdeZo.Data
{
    /// <summary>
    /// 宠物获取来源
    /// </summary>
    public class PetDetailPopupUI : MMUIBaseWindow
    {
        private UILabel label_title;
        private GameObject btn_close;
        private GameObject petBg;
        private UISprite fullFillSprite;
        private UILabel label_fill;
        private GameObject btn_starUp;
        private UILabel label_starUp;

        private UILabel label_skillEffect;
        private UISprite PetSkillIcon;
        private UILabel label_skillName;
        private UILabel label_skillType;

        private UIWidget contentBg;
        private Transform tipsPanel;

        /// <summary>
        /// Model instances keyed by PetID; entries stay parented under petBg and are toggled active
        /// rather than destroyed.
        /// </summary>
        private Dictionary<int, GameObject> PetsModelDic = new Dictionary<int, GameObject>();

        private PetInfo ThisPetInfo;

        /// <summary>
        /// Prefab cloned once per acquisition source by CreateTips.
        /// </summary>
        [SerializeField]
        private GameObject tips;

        /// <summary>
        /// Resolves each widget by its child name once; the other methods use these fields without
        /// null checks.
        /// </summary>
        public override void LoadContent()
        {
            label_title = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_title");
            label_fill = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_fill");
            label_skillEffect = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_skillEffect");
            label_skillName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_skillName");
            label_skillType = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_skillType");
            fullFillSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject, "fullFillSprite");
            PetSkillIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "PetSkillIcon");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            petBg = MMUIHelper.FindDeepChild(gameObject, "petBg").gameObject;
            btn_starUp = MMUIHelper.FindDeepChild(gameObject, "btn_starUp").gameObject;
            label_starUp = MMUIHelper.FindDeepChild<UILabel>(btn_starUp, "Label");
            contentBg = MMUIHelper.FindDeepChild<UIWidget>(gameObject, "contentBg");
            tipsPanel = MMUIHelper.FindDeepChild(gameObject, "tipsPanel");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = ClosePage;
            UIEventListener.Get(btn_starUp).onClick = GeneratePet;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Without a "PetInfo" entry, the pet from the previous opening stays in ThisPetInfo.
            if (hash.Contains("PetInfo"))
            {
                ThisPetInfo = hash["PetInfo"] as PetInfo;
            }

            RefreshUI();
            CreateTips();
            transform.localPosition = new Vector3(0f, 0f, -370f);
        }

        public void RefreshUI()
        {
            UIWidget bg = MMUIHelper.FindDeepChild<UIWidget>(gameObject, "bg");
            // Grows the backing panel with the source count: 45 + 16 fixed plus 74 per row, so
            // three sources give 61 + 222 = 283.
            contentBg.height = 45 + 16 + 74 * ThisPetInfo.PetComeFrom.Count;
            // Hides every cached model first so only the current pet's model stays visible.
            foreach (KeyValuePair<int, GameObject> pair in PetsModelDic)
            {
                pair.Value.SetActive(false);
            }
            GameObject showPet = ShowPet(ThisPetInfo);
            showPet.GetComponent<PetMaterialCpt>().SetMaterial((int)ThisPetInfo.ColorType);
            // Hands the model to the drag component on petBg so that component acts on this pet.
            petBg.GetComponent<Wellavia.DragModel>().DragedModel = showPet;
            // Flyers face 150 degrees around Y; every other move type faces -180.
            if (ThisPetInfo.PetMoveType == PetMoveType.Fly)
            {
                showPet.transform.localEulerAngles = new Vector3(0f, 150f, 0f);
            }
            else
            {
                showPet.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
            }
            label_title.text = ThisPetInfo.LocalName;
            label_fill.text = PetManager.Instance.PetFragDic[ThisPetInfo].ToString() + "/" + ThisPetInfo.NextStarUnlockNum.ToString();
            // Both values are cast to int and scaled by 1.0f so the division is floating point: 12
            // and 30 give a fill of 0.4 rather than integer 0.
            fullFillSprite.fillAmount = (int)PetManager.Instance.PetFragDic[ThisPetInfo] * 1.0f / (int)ThisPetInfo.NextStarUnlockNum;
            // Only the first entry of PetSkillList is shown, so the list must hold at least one
            // skill.
            label_skillEffect.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_211", ThisPetInfo.PetSkillList[0].LocalDes);
            label_skillName.text = ThisPetInfo.PetSkillList[0].LocalName;
            label_skillType.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_207", ThisPetInfo.PetSkillList[0].LocalType);
            PetSkillIcon.spriteName = PetUIUtil.GetPetSkillName(ThisPetInfo);
            // Owned pets get one caption and unowned pets another, matching the two branches in
            // GeneratePet.
            if (PetManager.Instance.CurrentPetList.Contains(ThisPetInfo))
            {
                label_starUp.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_212");
            }
            else
            {
                label_starUp.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_209");
            }
        }

        /// <summary>
        /// Returns the cached model for the pet's PetID and reactivates it. Otherwise it loads
        /// "PetModel\p" plus the ID, puts it on layer 5 under petBg, places it by move type and
        /// caches it. The != null test also catches an entry whose object Unity has destroyed.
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
                // Flyers sit at (-17, -95, -123) with scale 400, others at (0, -137, -123) with
                // scale 350; -125 + 30 evaluates to -95.
                if (thisPet.PetMoveType == PetMoveType.Fly)
                {
                    go.transform.localPosition = new Vector3(-17, -125 + 30, -123);
                    go.transform.localScale = new Vector3(400, 400, 400);
                }
                else
                {
                    go.transform.localPosition = new Vector3(0, -137, -123);
                    go.transform.localScale = new Vector3(350, 350, 350);
                }
                PetsModelDic.Add(thisPet.PetID, go);
            }
            return PetsModelDic[thisPet.PetID];
        }

        private void CreateTips()
        {
            // Clears rows from any earlier opening before rebuilding.
            MMUIHelper.DestroyAllChildren(tipsPanel);
            List<PetSourceType> list = ThisPetInfo.PetComeFrom;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = GameObject.Instantiate(tips) as GameObject;
                go = RewardHelper.AddPrefab(tipsPanel, go, Vector3.one, Vector3.zero);
                // Rows step down 79 units from y = 44, giving 44, -35 and -114 for the first three
                // sources.
                go.transform.localPosition = new Vector3(0, i * -79 + 44, 0);
                go.GetComponent<PetTipsItemUI>().SetThisPetSource(list[i]);
            }
        }

        public void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("PetDetailPopup");
        }

        /// <summary>
        /// For an owned pet, this refuses with a message when fragments are below NextStarUnlockNum
        /// or when that value is -1, and otherwise calls StarUp. An unowned pet goes to
        /// PetManager.GeneratePet, and the popup closes only when that call returns true.
        /// </summary>
        public void GeneratePet(GameObject btn)
        {
            if (PetManager.Instance.CurrentPetList.Contains(ThisPetInfo))
            {
                if ((int)PetManager.Instance.PetFragDic[ThisPetInfo] < (int)ThisPetInfo.NextStarUnlockNum)
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_307") });
                    return;
                }
                else if (((int)ThisPetInfo.NextStarUnlockNum == -1))
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_222") });
                    return;
                }
                ThisPetInfo.StarUp();
            }
            else if (PetManager.Instance.GeneratePet(ThisPetInfo))
            {
                ClosePage(btn);
            }
        }
    }
}
