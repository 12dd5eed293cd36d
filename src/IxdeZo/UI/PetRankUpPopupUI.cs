/*
 * Shows the rank-up popup for the pet passed under "Pet" when the window opens: its current rank
 * stats, the next rank's stats and fragment progress. OnInitialize subscribes to "Data" messages
 * and wires the close and rank-up buttons. Clicking rank-up only asks PetManager to rank the pet
 * up. The popup redraws when a "PetRankUp" message arrives while it is active, or on the next
 * open.
 */
using System;
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetRankUpPopupUI : MMUIBaseWindow
    {
        //当前页面
        private GameObject currentPage;
        private UILabel label_currentLevel, label_currentLife, label_currentAttack;
        //升级后页面
        private GameObject nextPage;
        private UILabel label_nextLife, label_nextAttack;

        private GameObject btn_close;

        private UILabel label_petName;
        private UISprite petHeadIcon;
        private UISprite petHead;

        private GameObject btn_rankUp;

        private PetInfo currentPet;

        private UISprite fullFillSprite;
        private UILabel label_fill;

        /// <summary>
        /// Adds EventHandler as a listener for messages of the given type. OnInitialize calls it
        /// once with "Data".
        /// </summary>
        public void Register(string type)
        {
            MessageManager.Instance.AddListener(new MessageDelegate(EventHandler), type);
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Messages that arrive while the popup is hidden are dropped. OnWindowOpen redraws
            // from current data, so the popup is still up to date when it is shown.
            if (this.gameObject.activeSelf)
            {
                if (key == "PetRankUp")
                {
                    RefreshUI();
                }
            }
        }

        public override void LoadContent()
        {
            currentPage = MMUIHelper.FindDeepChild(gameObject, "currentPage").gameObject;
            label_currentLevel = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_currentLevel");
            label_currentLife = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_currentLife");
            label_currentAttack = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_currentAttack");

            nextPage = MMUIHelper.FindDeepChild(gameObject, "nextPage").gameObject;
            label_nextLife = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_nextLife");
            label_nextAttack = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_nextAttack");

            petHeadIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "petHeadIcon");
            petHead = MMUIHelper.FindDeepChild<UISprite>(gameObject, "petHead");
            label_petName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_petName");

            fullFillSprite = MMUIHelper.FindDeepChild<UISprite>(gameObject, "fullFillSprite");
            label_fill = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_fill");

            btn_rankUp = MMUIHelper.FindDeepChild(gameObject, "btn_rankUp").gameObject;

            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;

        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            Register("Data");

            UIEventListener.Get(btn_close).onClick = ClosePage;

            UIEventListener.Get(btn_rankUp).onClick = RankUp;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            MessageManager.Instance.RemoveListener(new MessageDelegate(EventHandler), "Data");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Without a "Pet" key the previous currentPet is kept and nothing is redrawn.
            if (hash.Contains("Pet"))
            {
                currentPet = hash["Pet"] as PetInfo;
                RefreshUI();
            }
        }

        private void RefreshUI()
        {
            petHeadIcon.spriteName = PetUIUtil.GetPetFrameName(currentPet);
            petHead.spriteName = PetUIUtil.GetPetIconName(currentPet);
            label_petName.text = currentPet.LocalName;

            label_currentLevel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_73", currentPet.PetRank.ToString());
            label_currentLife.text = currentPet.RankLife.ToString();
            label_currentAttack.text = currentPet.RankAttack.ToString();

            if (!currentPet.IsMaxRank)
            {
                nextPage.SetActive(true);
                // The current page moves left to make room for the next page. At max rank it is
                // centered again.
                currentPage.transform.localPosition = new Vector3(-134, 0, 0);
                // Next-rank values are the pet's per-rank base times (rank + 1). For example, a
                // base attack of 40 at rank 2 shows 120.
                label_nextAttack.text = (PetManager.Instance.PetRankAttack[(int)currentPet.PetID] * ((int)currentPet.PetRank + 1)).ToString();
                label_nextLife.text = (PetManager.Instance.PetRankLife[(int)currentPet.PetID] * ((int)currentPet.PetRank + 1)).ToString();
                // The "* 1f" forces float division, so 3 fragments of 10 needed gives 0.3 and not
                // 0.
                fullFillSprite.fillAmount = ((int)PetManager.Instance.PetFragDic[currentPet]) * 1f / (int)currentPet.NextRankUpNum;
                label_fill.text = string.Format("{0}/{1}", PetManager.Instance.PetFragDic[currentPet].ToString(), currentPet.NextRankUpNum.ToString());
            }
            else
            {
                nextPage.SetActive(false);
                currentPage.transform.localPosition = Vector3.zero;
                fullFillSprite.fillAmount = 1;
                // At max rank the bar is shown full, and the label shows text in place of a count.
                label_fill.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_213");
            }
        }

        private void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("PetRankUpPopup");
        }

        private void RankUp(GameObject btn)
        {
            // The popup is not redrawn here. It waits for the "PetRankUp" message.
            PetManager.Instance.PetRankUp(currentPet);
        }
    }

}
