/*
 * Shows the next stage-milestone chest and lets the hero claim it. The chest shown is the one
 * after those already claimed, with one chest per ten stages. The claim button works only once the
 * hero's best stage is past that milestone. Claiming grants each reward, records the chest id once
 * and saves, and shows the reward popup. It then moves the panel to the following chest, unless
 * every milestone is claimed.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using System;

namespace IxdeZo.UI
{
    public class StageChestDetailPopupUI : MMUIBaseWindow
    {
        Transform bg;
        Transform contentBg;
        GameObject btn_get;
        UILabel label_title;
        GameObject btn_close;

        [SerializeField]
        private GameObject pre_diamond;

        [SerializeField]
        private GameObject pre_item;

        [SerializeField]
        private GameObject pre_geniusFrag;

        /// <summary>
        /// Up to three reward slots in one row, 122 units apart; each reward takes the slot of its
        /// position in the list.
        /// </summary>
        Vector3[] positions = new Vector3[] 
        {
            new Vector3(-122, -78, 0),
            new Vector3(0, -78, 0),
            new Vector3(122, -78, 0)
        };

        /// <summary>
        /// The chest on display. GetReward grants and records this chest, so SetDetail must have
        /// shown it before the button is used.
        /// </summary>
        StageChestInfo thisStageChestInfo;

        public override void LoadContent()
        {
            base.LoadContent();

            bg = MMUIHelper.FindDeepChild(gameObject, "bg");
            contentBg = MMUIHelper.FindDeepChild(gameObject, "contentBg");
            btn_get = MMUIHelper.FindDeepChild(gameObject, "btn_get").gameObject;
            label_title = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_title");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_get).onClick = GetReward;

            UIEventListener.Get(btn_close).onClick = (go) =>
                {
                    Singleton<MMUIManager>.Instance.CloseWindow("StageChestDetailPopup", null);
                };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);

            // Chests are claimed in order, so the next one's id is the claimed count plus one:
            // with 2 claimed, the popup shows chest 3.
            int chestId = User.Me.CurHero.StageChestGetList.Count + 1;

            thisStageChestInfo = Singleton<StageManager>.Instance.StageChestRewardList.Find(scInfo => scInfo.Id == chestId);


            SetDetail(thisStageChestInfo);
        }

        public void SetDetail(StageChestInfo scInfo)
        {
            // The milestone stage is the chest id times ten, so chest 3 is titled with 30.
            label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_78", thisStageChestInfo.Id * 10);

            // The stage must be strictly past the milestone: chest 3 unlocks at a CurMaxStage of
            // 31, not 30.
            if (User.Me.CurHero.CurMaxStage > (thisStageChestInfo.Id * 10))
            {
                btn_get.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                btn_get.GetComponent<UIButton>().isEnabled = false;
            }

            // Old reward icons are destroyed so that reopening the popup or moving to the next
            // chest does not stack them.
            MMUIHelper.DestroyAllChildren(contentBg);

            int i = 0;
            foreach (var reward in scInfo.RewardList)
            {
                switch (reward.RewardType)
                {
                    case CommonRewardType.Diamond:
                        GameObject goDiamond = Instantiate(pre_diamond) as GameObject;
                        goDiamond.transform.SetParent(contentBg);
                        goDiamond.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        goDiamond.transform.localPosition = positions[i];
                        goDiamond.transform.FindChild("label_name").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_48") + " x" + reward.Value; 
                        break;

                    case CommonRewardType.Item:
                        GameObject goItem = Instantiate(pre_item) as GameObject;
                        goItem.transform.SetParent(contentBg);
                        goItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        goItem.transform.localPosition = positions[i];
                        goItem.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(reward.Item);
                        goItem.transform.FindChild("label_name").GetComponent<UILabel>().text = reward.Item.LocalName + " x" + reward.Value;
                        break;
                    case CommonRewardType.GeniusFrag:
                        GameObject goGeniusFrag = Instantiate(pre_geniusFrag) as GameObject;
                        goGeniusFrag.transform.SetParent(contentBg);
                        goGeniusFrag.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        goGeniusFrag.transform.localPosition = positions[i];
                        goGeniusFrag.GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusIconSprite(reward.Genius);
                        goGeniusFrag.transform.FindChild("label_name").GetComponent<UILabel>().text = reward.Genius.LocalName + " x" + reward.Value;
                        break;
                }

                // The index advances for every reward, including types the switch does not draw,
                // so each reward keeps the slot of its list position.
                i++;
            }
        }

        private void GetReward(GameObject button)
        {
            foreach (var reward in thisStageChestInfo.RewardList)
            {
                // Every reward is granted with RewardSourceType.NormalStage as its source.
                RewardHelper.GetReward(reward, RewardSourceType.NormalStage);
            }

            // The Contains check keeps the id from being recorded twice, and data is saved only
            // when a new id is added.
            if (!User.Me.CurHero.StageChestGetList.Contains(thisStageChestInfo.Id))
            {
                User.Me.CurHero.StageChestGetList.Add(thisStageChestInfo.Id);
                User.Me.CurHero.SaveCommonData();
            }

            RewardHelper.ShowCommonRewardPopup(thisStageChestInfo.RewardList);

            // Allows one chest per ten stages, using integer division: 95 stages allow 9 chests.
            // After the ninth claim the method stops here, and the claimed chest stays on the
            // panel.
            if (User.Me.CurHero.StageChestGetList.Count >= Singleton<StageManager>.Instance.StageInfoList.Count / 10)
            {
                btn_get.GetComponent<UIButton>().isEnabled = false;
                Singleton<MessageManager>.Instance.CastEvent("Data", "GetChestReward");
                return;
            }

            // As in OnWindowOpen, the next chest id is the new claimed count plus one.
            int chestId = User.Me.CurHero.StageChestGetList.Count + 1;

            thisStageChestInfo = Singleton<StageManager>.Instance.StageChestRewardList.Find(scInfo => scInfo.Id == chestId);

            SetDetail(thisStageChestInfo);

            Singleton<MessageManager>.Instance.CastEvent("Data", "GetChestReward");
        }
    }
}
