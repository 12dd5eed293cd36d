/*
 * Shows the result popup after a guild boss attack: the rewards gained, the boss's overall
 * progress, the progress added by this attack and the total damage. OnWindowOpen reads optional
 * keys from the hash (RewardList, progress, curProgress, totalDamage), hides the quit button and
 * title, and brings them back 0.3 seconds later through Invoke. GenerateReward places the reward
 * panel by reward count and starts one delayed coroutine per slot, so the icons appear one after
 * another. The prefab, position and spacing fields are set on the component, not found in
 * LoadContent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel;
using FensaVel.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Utils;

namespace IxdeZo.UI
{
    public class GuildBossAttendRewardPopupUI : MMUIBaseWindow
    {
        private GameObject btn_quit;
        private Transform rewardPanel;
        private GameObject bg_title;
        private UILabel label_title;
        private UILabel label_more;
        private UISprite bossProgress;
        private UILabel label_progress;
        private UILabel label_damage;
        private UILabel label_curProgress;
        public GameObject common;
        public GameObject equip;
        public GameObject genius;
        public GameObject item;
        public GameObject fashion;
        public GameObject pet;
        /// <summary>
        /// Panel x positions for one, two, three, and four or more rewards, chosen in
        /// GenerateReward.
        /// </summary>
        public float Position1;
        public float Position2;
        public float Position3;
        public float Position4;
        /// <summary>
        /// Panel y position; OnWindowOpen sets it before GenerateReward reads it.
        /// </summary>
        private float rewardPanelY;
        /// <summary>
        /// x of the first reward slot inside the panel; Distance is the gap between slots, so slot
        /// i sits at StartX + i * Distance.
        /// </summary>
        public float StartX;
        public float Distance;
        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_quit).onClick = ClosePage;
        }

        public override void LoadContent()
        {
            btn_quit = MMUIHelper.FindDeepChild(gameObject, "btn_quit").gameObject;
            rewardPanel = MMUIHelper.FindDeepChild(gameObject, "rewardPanel");
            bg_title = MMUIHelper.FindDeepChild(gameObject, "title_bg").gameObject;
            label_title = MMUIHelper.FindDeepChild<UILabel>(bg_title, "label_title");
            label_more = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_more");
            bossProgress = MMUIHelper.FindDeepChild<UISprite>(gameObject, "barSprite");
            label_progress = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_progress");
            label_damage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "dmgCountLabel");
            label_curProgress = MMUIHelper.FindDeepChild<UILabel>(gameObject, "progressLabel");
        }

        /// <summary>
        /// hash: { 
        ///      “RewardList”:  奖励元素类型为CommonRewardData的List
        /// }
        /// </summary>
        /// <param name='hash'>
        /// Hash.
        /// </param>
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The quit button and title stay hidden until SetBtnTrue runs, so the popup can't be
            // closed in its first 0.3 seconds.
            btn_quit.gameObject.SetActive(false);
            bg_title.SetActive(false);

            if (hash.ContainsKey("RewardList"))
            {
                // RewardList is expected to hold a List<CommonRewardData>.
                List<CommonRewardData> rewardList = hash["RewardList"] as List<CommonRewardData>;
                // With more than four rewards only the first four get icons, and label_more is
                // shown with its localized text.
                if (rewardList.Count > 4)
                {
                    label_more.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_97");
                    rewardPanelY = -50f;
                    label_more.gameObject.SetActive(true);
                }
                else
                {
                    rewardPanelY = -50f;
                    label_more.gameObject.SetActive(false);
                }
                GenerateReward(rewardList);
            }


            // Both progress values are fractions scaled to tenths of a percent, truncated, then
            // divided by 10: 0.4567 becomes 456.7, then 456, and is shown as 45.6%.
            int progress = 0;
            float scProgress = 0f;
            if (hash.ContainsKey("progress"))
            {
               
                progress = (int)(float.Parse(hash["progress"].ToString()) * 10 * 100);
                scProgress = progress / 10f;
                label_progress.text = scProgress.ToString()+"%";
                // The bar takes the parsed fraction as is, without the truncation the label gets.
                bossProgress.fillAmount = float.Parse(hash["progress"].ToString());
            }                    
            if (hash.ContainsKey("curProgress"))
            {
                progress = (int)(float.Parse(hash["curProgress"].ToString()) * 10 * 100);
                scProgress = progress / 10f;
                // The progress gained by this attack is shown with a leading plus sign.
                label_curProgress.text = "+"+scProgress.ToString()+"%";
            }
            if (hash.ContainsKey("totalDamage"))
            {
                label_damage.text = hash["totalDamage"].ToString();
            }
            

            // Same delay as the first reward icon, so the title and quit button appear together
            // with it.
            Invoke("SetBtnTrue",0.3f);
        }

        public void SetBtnTrue()
        {
            bg_title.SetActive(true);
            btn_quit.gameObject.SetActive(true);
        }
        

        public override void OnWindowClose(Hashtable hash)
        {
            base.OnWindowClose(hash);
        }

        public void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildBossAttendRewardPopup");
        }

        public void GenerateReward(List<CommonRewardData> theList)
        {
            // Removes icons left from an earlier opening before new ones are added.
            MMUIHelper.DestroyAllChildren(rewardPanel);
            // Counts above four fall to default and share Position4, since at most four icons are
            // made.
            switch (theList.Count)
            {
                case 1:
                    rewardPanel.localPosition = new Vector3(Position1, rewardPanelY, 0);
                    break;
                case 2:
                    rewardPanel.localPosition = new Vector3(Position2, rewardPanelY, 0);
                    break;
                case 3:
                    rewardPanel.localPosition = new Vector3(Position3, rewardPanelY, 0);
                    break;
                case 4:
                    rewardPanel.localPosition = new Vector3(Position4, rewardPanelY, 0);
                    break;
                default:
                    rewardPanel.localPosition = new Vector3(Position4, rewardPanelY, 0);
                    break;
            }

            // The loop stops at four; each slot gets its own coroutine so its icon can appear on
            // its own delay.
            for (int i = 0; i < (theList.Count >= 4 ? 4 : theList.Count); i++)
            {
                StartCoroutine(GenerateReward(theList[i], i));
            }
        }

        public IEnumerator GenerateReward(CommonRewardData theReward, int i)
        {
            // Slot i waits 0.35 * i + 0.3 seconds: 0.3 s for the first, then 0.65 s, 1.0 s and
            // 1.35 s for the fourth.
            yield return new WaitForSeconds(0.35f * i + 0.3f);
            {
                // Currency rewards share the common prefab; every branch makes its prefab under
                // rewardPanel at slot i, at scale one, and hands it the reward.
                switch (theReward.RewardType)
                {
                    case CommonRewardType.Gold:
                    case CommonRewardType.Diamond:
                    case CommonRewardType.Honour:
                    case CommonRewardType.Melten:
                    case CommonRewardType.GuildGold:
                        {
                            var go = GameObject.Instantiate(common) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            go.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                        }
                        break;
                    case CommonRewardType.Equip:
                        {
                            var go = GameObject.Instantiate(equip) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            go.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                        }
                        break;
                    case CommonRewardType.GeniusFrag:
                        {
                            var go = GameObject.Instantiate(genius) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            go.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                        }
                        break;
                    case CommonRewardType.Item:
                        {
                            var go = GameObject.Instantiate(item) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            go.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                        }
                        break;
                    case CommonRewardType.Fashion:
                        {
                            var go = GameObject.Instantiate(fashion) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            // Fashion icons are filled through FashionItemUI instead of
                            // IRewardSet: Fashion passes the fashion carried by the reward, while
                            // FashionReward first looks the fashion up by its reward ID.
                            go.GetComponent<FashionItemUI>().SetFashionItemInfo(theReward.fashion);
                        }
                        break;
                    case CommonRewardType.FashionReward:
                        {
                            var go = GameObject.Instantiate(fashion) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            FashionInfo info = Singleton<FashionManager>.Instance.GetFashionByRewardId(theReward.FashionReward.RewardId);
                            go.GetComponent<FashionItemUI>().SetFashionItemInfo(info);
                        }
                        break;
                    case CommonRewardType.PetFrag:
                    case CommonRewardType.Pet:
                        {
                            var go = GameObject.Instantiate(pet) as GameObject;
                            go.transform.parent = rewardPanel.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = new Vector3(StartX + i * Distance, 0);
                            go.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                        }
                        break;
                    // Unlisted reward types make no icon, leaving slot i empty while later slots
                    // keep their positions.
                    default:

                        break;
                }
            }
        }

        public IEnumerator CloseCount(float delay)
        {
            yield return new WaitForSeconds(delay);
        }
    }
}
