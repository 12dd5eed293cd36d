using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A page of the pet cultivate window's detail part for one tab: it shows the pet it is given;
    /// its btn_rankUp opens the pet's rank-up popup, btn_petDetail the pet's detail popup (its
    /// star-up) and btn_skillUp raises the pet's skill. The level-up page feeds the pet
    /// (btn_feedOne one level, btn_feed as many as the food gives); the refine page refines the
    /// attribute slot chosen among attri1 ... attri6 (btn_startRefine) and shows the result and
    /// its multiple (critEffect); the wash page draws new qualities (btn_startWash), shown in
    /// new1 ... new6 until btn_select keeps them.
    /// </summary>
    public class BasePetDetailPage : MonoBehaviour
    {
        public PageType thePageType;
        protected PetInfo ThePet;
        private int chosenSlot = 1;
        private PetRefineCritEffectUI critEffect;

        protected virtual void Awake()
        {
            OnClick("btn_rankUp", delegate
            {
                FensaVel.UI.MMUIManager.Instance.OpenWindow("PetRankUpPopup", FensaVel.UI.MMUIHelper.Hash("Pet", ThePet));
            });
            OnClick("btn_petDetail", delegate
            {
                FensaVel.UI.MMUIManager.Instance.OpenWindow("PetDetailPopup", FensaVel.UI.MMUIHelper.Hash("PetInfo", ThePet));
            });
            OnClick("btn_skillUp", delegate { PetManager.Instance.PetSkillUp(ThePet); });
            OnClick("btn_feedOne", delegate { PetManager.Instance.PetLevelUp(ThePet, true); });
            OnClick("btn_feed", delegate { PetManager.Instance.PetLevelUp(ThePet, false); });
            OnClick("btn_startRefine", Refine);
            OnClick("btn_startWash", delegate { PetManager.Instance.WashPetAttribute(ThePet); });
            OnClick("btn_select", delegate { PetManager.Instance.SelectAttri(ThePet); });
            if (thePageType == PageType.Refine)
            {
                for (int i = 1; i <= 6; i++)
                {
                    int slot = i;
                    OnClick("attri" + i, delegate
                    {
                        chosenSlot = slot;
                        RefreshUI();
                    });
                }
                critEffect = FensaVel.UI.MMUIHelper.FindDeepChild<PetRefineCritEffectUI>(gameObject, "critEffect");
                critEffect.AddWhenShowEnd(true);
            }
        }

        private void OnClick(string name, UIEventListener.VoidDelegate action)
        {
            Transform btn = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, name);
            if (btn != null)
            {
                UIEventListener.Get(btn.gameObject).onClick = action;
            }
        }

        private void SetText(string name, string text)
        {
            FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(gameObject, name).text = text;
        }

        public void SetPet(PetInfo pet)
        {
            ThePet = pet;
            RefreshUI();
        }

        /// <summary>
        /// The level-up page shows the level and the food held against the food of the level;
        /// the refine and wash pages show each slot's quality and refine level ("C +0"), the
        /// refine page the chosen slot and the pills held against its level's, the wash page the
        /// pills held against a wash's and the drawn qualities.
        /// </summary>
        public virtual void RefreshUI()
        {
            if (ThePet == null)
            {
                return;
            }
            if (thePageType == PageType.LevelUp)
            {
                PetUpData row = LocalData.Instance.PetLevelUpList.Find(t => t.CurLevel == ThePet.CurrentLevel);
                SetText("label_level", ThePet.CurrentLevel.ToString());
                SetText("label_food", ItemManager.Instance.GetItemNumById(PetManager.FeedItemId) + "/" + (row == null ? "-" : row.NeedNum.ToString()));
            }
            if (thePageType == PageType.Refine || thePageType == PageType.Wash)
            {
                for (int i = 1; i <= 6; i++)
                {
                    SetText("attri" + i, ThePet.AttriQuality[i - 1] + " +" + ThePet.AttriLevel[i - 1]);
                }
            }
            int pills = ItemManager.Instance.GetItemNumById(PetManager.RefinePillId);
            if (thePageType == PageType.Refine)
            {
                PetUpData row = LocalData.Instance.PetAttriRefineList.Find(t => t.CurLevel == ThePet.AttriLevel[chosenSlot - 1]);
                SetText("label_slot", chosenSlot.ToString());
                SetText("label_pill", pills + "/" + (row == null || ThePet.AttriLevel[chosenSlot - 1] >= ThePet.RefineMaxLevel ? "-" : row.NeedNum.ToString()));
            }
            if (thePageType == PageType.Wash)
            {
                SetText("label_pill", pills + "/" + PetManager.WashPillNum);
                for (int i = 1; i <= 6; i++)
                {
                    SetText("new" + i, ThePet.WashAttriQuality == null ? string.Empty : ThePet.WashAttriQuality[i - 1].ToString());
                }
                FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_select").gameObject.SetActive(ThePet.WashAttriQuality != null);
            }
        }

        /// <summary>
        /// Refines the chosen slot; the result shows the slot refined, the pills spent and whether
        /// its level rose (rankUp), and critEffect the refine's multiple.
        /// </summary>
        private void Refine(GameObject btn)
        {
            int multiple;
            PetAttributeResult result = PetManager.Instance.RefinePetAttribute(ThePet, chosenSlot, out multiple);
            if (result == null)
            {
                return;
            }
            Transform resultObj = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "result");
            resultObj.gameObject.SetActive(true);
            SetText("label_resultSlot", result.SlotID.ToString());
            SetText("label_refineNum", result.RefineNum.ToString());
            FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "rankUp").gameObject.SetActive(result.IsLevelUp);
            critEffect.gameObject.SetActive(true);
            critEffect.Show(multiple);
        }
    }
}
