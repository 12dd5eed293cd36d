/*
 * Renders one pet slot in one of three states: locked, empty, or holding a pet with icon, frame,
 * stars, rank, skill, level, power and a new-content badge. SetPet stores the pet and redraws.
 * isLocked and PetSlotId are public and never set in this class, but RefreshUI and BackPet read
 * them. Clicking an occupied slot's icon opens the cultivation window on that pet, and the out
 * button hands the slot ID to PetManager.BackPet.
 */
using UnityEngine;
using FensaVel.UI;
using FensaVel;

namespace IxdeZo.UI
{
    public class PetDicItemUI : MonoBehaviour
    {
        private GameObject locked;
        private GameObject unlocked;

        private GameObject petIcon;
        private GameObject haveNew;
        private GameObject emptyNew;
        private UISprite petIconFrame;

        private UILabel label_sTitle;
        private GameObject btn_out;
        private UILabel label_power;
        private UISprite skillIcon;

        private GameObject empty;
        private GameObject equiped;

        private GameObject rank_sprite;
        private UILabel label_rank;

        private Data.PetInfo thePet;
        public bool isLocked;
        public int PetSlotId;
        

        /// <summary>
        /// Caches child references once when Unity wakes the component.
        /// </summary>
        void Awake()
        {
            LoadContent();
        }

        private void LoadContent()
        {
            locked = MMUIHelper.FindDeepChild(gameObject, "locked").gameObject;
            unlocked = MMUIHelper.FindDeepChild(gameObject, "unlocked").gameObject;
            petIcon = MMUIHelper.FindDeepChild(gameObject, "petIcon").gameObject;
            petIconFrame = MMUIHelper.FindDeepChild<UISprite>(petIcon, "frame");
            // Two different "haveNew" objects exist, one under petIcon and one under empty, so
            // each lookup is scoped to its parent.
            haveNew = MMUIHelper.FindDeepChild(petIcon, "haveNew").gameObject;
            label_sTitle = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sTitle");
            btn_out = MMUIHelper.FindDeepChild(gameObject, "btn_out").gameObject;
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
            skillIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "skillIcon");
            empty = MMUIHelper.FindDeepChild(gameObject, "empty").gameObject;
            equiped = MMUIHelper.FindDeepChild(gameObject, "equiped").gameObject;
            emptyNew = MMUIHelper.FindDeepChild(empty, "haveNew").gameObject;
            rank_sprite = MMUIHelper.FindDeepChild(gameObject, "rank_sprite").gameObject;
            label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
        }

        public void SetPet(Data.PetInfo pet)
        {
            thePet = pet;
            RefreshUI();
        }

        public void RefreshUI()
        {
            // A locked slot hides the unlocked subtree and stops, leaving all pet widgets
            // untouched.
            if (isLocked)
            {
                locked.SetActive(true);
                unlocked.SetActive(false);
                return;
            }
            else
            {
                locked.SetActive(false);
                unlocked.SetActive(true);
            }
            // Empty slot: the placeholder badge shows when NewLogicManager reports an available
            // pet.
            if (thePet == null)
            {
                empty.SetActive(true);
                emptyNew.SetActive(IxdeZo.Data.NewLogicManager.Instance.HasAvailablePet);
                equiped.SetActive(false);
                return;
            }
            else
            {
                emptyNew.SetActive(IxdeZo.Data.NewLogicManager.Instance.HasAvailablePet);
                petIcon.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetIconName(thePet);
                petIcon.GetComponent<UIButton>().normalSprite = PetUIUtil.GetPetIconName(thePet);
                skillIcon.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetSkillName(thePet);
                rank_sprite.SetActive(thePet.HasRank);
                label_rank.text = thePet.PetRank.ToString();
                // The handler reads thePet when clicked, not when assigned, and assigning onClick
                // replaces any handler from an earlier refresh.
                UIEventListener.Get(petIcon).onClick = delegate(GameObject go)
                {
                    MMUIManager.Instance.OpenWindow("PetCultivateWindow", MMUIHelper.Hash("PetInfo", this.thePet));
                };
                // The icon badge shows when the pet can gain either a star or a level.
                if (thePet.IsPetStarAvailable || thePet.IsPetLevelAvailable)
                {
                    haveNew.SetActive(true);
                }
                else
                {
                    haveNew.SetActive(false);
                }
                petIconFrame.spriteName = PetUIUtil.GetPetFrameName(thePet);

                MMUIHelper.FindDeepChild<PetStarHelper>(petIcon, "stars").CreateStar((int)thePet.CurrentStar);
                empty.SetActive(false);
                equiped.SetActive(true);
                // Produces text such as "Name   Lv.12", with three spaces before the level.
                label_sTitle.text = thePet.LocalName + "   Lv." + thePet.CurrentLevel.ToString();
                label_power.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_70", "：" + thePet.FightPower.ToString());
                UIEventListener.Get(btn_out).onClick = BackPet;
            }
        }

        /// <summary>
        /// Identifies the slot by PetSlotId, not by the pet shown.
        /// </summary>
        public void BackPet(GameObject btn)
        {
            IxdeZo.Data.PetManager.Instance.BackPet(PetSlotId);
        }
    }
}
