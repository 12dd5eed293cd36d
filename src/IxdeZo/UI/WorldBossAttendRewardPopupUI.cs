/*
 * Shows the world boss reward popup. It reads the rewards, the boss progress, a second progress
 * value ("curProgress") and the total damage from the Hashtable given to OnWindowOpen, then fills
 * labels, a fill bar and a row of reward icons. LoadContent finds the child widgets by name, and
 * OnInitialize hooks the quit button to ClosePage. OnWindowOpen hides the title and the quit
 * button, then shows them again 0.3 s later through SetBtnTrue. GenerateReward(list) clears the
 * reward panel, shifts it according to the list size and starts one coroutine per shown reward;
 * each coroutine waits a staggered delay and then clones the template that matches the reward type
 * into the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    /// <summary>
    /// 世界boss结算UI popUI 界面
    /// </summary>
    [Hotfix]
    [LuaCallCSharp]
    public class WorldBossAttendRewardPopupUI : MMUIBaseWindow
    {
        /// <summary>
        /// Every private widget field here is null until LoadContent finds it by child name.
        /// </summary>
        private GameObject btn_quit;
        private Transform rewardPanel;
        private GameObject bg_title;
        private UILabel label_title;
        private UILabel label_more;

        //bar相关
        private UISprite bossProgress;
        private UILabel label_progress;
        private UILabel label_damage;
        private UILabel label_curProgress;

        //奖励模板
        public GameObject common; //材料奖励
        /// <summary>
        /// Prefab templates cloned once per reward. fashion serves both the Fashion and
        /// FashionReward types, and pet serves both Pet and PetFrag.
        /// </summary>
        public GameObject equip; //装备奖励
        public GameObject genius; //天赋书碎片
        public GameObject item; //碎片奖励
        public GameObject fashion; //时装奖励
        public GameObject pet; //伙伴

        /// <summary>
        /// Panel x offsets for 1, 2, 3 and four-or-more rewards, picked in GenerateReward by list
        /// size.
        /// </summary>
        public float Position1;
        public float Position2;
        public float Position3;
        public float Position4;
        /// <summary>
        /// Panel y, set in OnWindowOpen before GenerateReward reads it; both branches there set
        /// -50.
        /// </summary>
        private float rewardPanelY;
        /// <summary>
        /// Icon i sits at x = StartX + i * Distance inside the panel; for example, StartX -150 and
        /// Distance 100 place four icons at -150, -50, 50 and 150.
        /// </summary>
        public float StartX;
        public float Distance;

        /// <summary>
        /// btn_quit is assigned in LoadContent, so that method must already have run for the click
        /// handler to attach to the real button.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_quit).onClick = ClosePage;
        }

        public override void LoadContent()
        {
            // These lookups go by child name, so the names must match the children in the window's
            // prefab.
            btn_quit = MMUIHelper.FindDeepChild(gameObject, "btn_quit").gameObject;
            rewardPanel = MMUIHelper.FindDeepChild(gameObject,"rewardPanel");
            bg_title = MMUIHelper.FindDeepChild(gameObject, "title_bg").gameObject;
            label_title = MMUIHelper.FindDeepChild<UILabel>(bg_title, "label_title");
            label_more = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_more");

            bossProgress = MMUIHelper.FindDeepChild<UISprite>(gameObject,"barSprite");
            label_progress = MMUIHelper.FindDeepChild<UILabel>(gameObject,"label_progress");
            label_damage = MMUIHelper.FindDeepChild<UILabel>(gameObject, "dmgCountLabel");
            label_curProgress = MMUIHelper.FindDeepChild<UILabel>(gameObject, "progressLabel");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The title and quit button stay hidden until SetBtnTrue runs, so the popup cannot be
            // closed during the first 0.3 s.
            btn_quit.gameObject.SetActive(false);
            bg_title.SetActive(false);
            if (hash.Contains("RewardList"))
            {
                // The value must be a List<CommonRewardData>; the as cast yields null for any
                // other type.
                var rewardList = hash["RewardList"] as List<CommonRewardData>;
                // With more than four rewards, only four icons are built and label_more shows the
                // localized note.
                if (rewardList.Count>4)
                {
                    label_more.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_97");
                    rewardPanelY = -50;
                    label_more.gameObject.SetActive(true);
                }
                else
                {
                    rewardPanelY = -50;
                    label_more.gameObject.SetActive(false);
                }
                GenerateReward(rewardList);
            }
            
            int intProgress = 0;
            float flaExactProcess = 0;

            if (hash.Contains("progress"))
            {
                // Progress is a 0–1 fraction. For 0.12345: × 1000 = 123.45, truncated to 123, then
                // divided by 10 gives 12.3, shown as "12.3%". The bar takes the raw 0.12345.
                intProgress = (int)(float.Parse(hash["progress"].ToString()) * 10 * 100);
                flaExactProcess = intProgress / 10f;
                label_progress.text = flaExactProcess + "%";
                bossProgress.fillAmount = float.Parse(hash["progress"].ToString());
            }


            if (hash.Contains("curProgress"))
            {
                // This uses the same one-decimal truncation as progress, with a leading plus:
                // 0.0456 becomes 45, then "+4.5%".
                int cur = (int)(float.Parse(hash["curProgress"].ToString()) * 10 * 100);
                float curProgress = cur / 10f;
                label_curProgress.text ="+"+ curProgress + "%";
            }

            if (hash.Contains("totalDamage"))
            {
                label_damage.text = hash["totalDamage"].ToString();
            }

            // Invoke finds the method by its name string, so renaming SetBtnTrue stops the delayed
            // reveal.
            Invoke("SetBtnTrue", 0.3f);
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


        /// <summary>
        /// Click handler wired in OnInitialize; the button argument is not used.
        /// </summary>
        public void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("WorldBossAttendRewardPopup");
        }

        public void GenerateReward(List<CommonRewardData> theList)
        {
            // Old icons are destroyed first so that reopening the popup does not stack new icons
            // on top of old ones.
            MMUIHelper.DestroyAllChildren(rewardPanel);
            // Counts above four fall to default and reuse Position4, because only four icons are
            // built. An empty list also gets Position4 and builds nothing.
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
            // The loop stops at four: a list of 6 starts coroutines for indices 0–3 only.
            for (int i = 0; i < (theList.Count>=4?4:theList.Count); i++)
            {
                this.StartCoroutine(GenerateReward(theList[i],i));
            }
        }

        /// <summary>
        /// This overload shares its name with the list version; C# picks it by its two arguments.
        /// Index i sets both the delay and the x slot.
        /// </summary>
        public IEnumerator GenerateReward(CommonRewardData theReward,int i)
        {
            // The reveal is staggered: i = 0, 1, 2, 3 appear 0.3, 0.65, 1.0 and 1.35 s after the
            // call.
            yield return new WaitForSeconds(0.35f * i + 0.3f);
            // Reward types not listed here get no icon. Each case clones a template, parents it to
            // the panel, places it in slot i and then fills it in.
            switch (theReward.RewardType)
            {
                case CommonRewardType.Gold:
                case CommonRewardType.Diamond:
                case CommonRewardType.Honour:
                case CommonRewardType.Melten:
                case CommonRewardType.GuildGold:
                case CommonRewardType.CourageEssence:
                    GameObject temp1 = Instantiate(common) as GameObject;
                    temp1.transform.parent = rewardPanel.transform;
                    // Assigning transform.parent keeps the world scale, so the local scale is
                    // reset to 1 afterwards to match the panel.
                    temp1.transform.localScale = Vector3.one;
                    temp1.transform.localPosition = new Vector3(StartX + i*Distance, 0, 0);
                    temp1.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                    break;
                case CommonRewardType.Equip:
                    GameObject temp2 = Instantiate(equip) as GameObject;
                    temp2.transform.parent = rewardPanel.transform;
                    temp2.transform.localScale = Vector3.one;
                    temp2.transform.localPosition = new Vector3(StartX + i * Distance, 0, 0);
                    temp2.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                    break;
                case CommonRewardType.GeniusFrag:
                    GameObject temp3 = Instantiate(genius) as GameObject;
                    temp3.transform.parent = rewardPanel.transform;
                    temp3.transform.localScale = Vector3.one;
                    temp3.transform.localPosition = new Vector3(StartX + i * Distance, 0, 0);
                    temp3.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                    break;
                case CommonRewardType.Item:
                    GameObject temp4 = Instantiate(item) as GameObject;
                    temp4.transform.parent = rewardPanel.transform;
                    temp4.transform.localScale = Vector3.one;
                    temp4.transform.localPosition = new Vector3(StartX + i * Distance, 0, 0);
                    temp4.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                    break;
                case CommonRewardType.Fashion:
                    GameObject temp5 = Instantiate(fashion) as GameObject;
                    temp5.transform.parent = rewardPanel.transform;
                    temp5.transform.localScale = Vector3.one;
                    temp5.transform.localPosition = new Vector3(StartX + i * Distance, 0, 0);
                    // Fashion rewards carry their FashionInfo directly in theReward.fashion, and
                    // they are filled through FashionItemUI instead of IRewardSet.
                    temp5.GetComponent<FashionItemUI>().SetFashionItemInfo(theReward.fashion);
                    break;
                case CommonRewardType.FashionReward://时装
                    GameObject temp6 = Instantiate(fashion) as GameObject;
                    temp6.transform.parent = rewardPanel.transform;
                    temp6.transform.localScale = Vector3.one;
                    temp6.transform.localPosition = new Vector3(StartX + i * Distance, 0, 0);
                    // FashionReward only holds a reward id, so the FashionInfo is looked up
                    // through FashionManager before the same fashion template is filled.
                    FashionInfo fashionInfo = Singleton<FashionManager>.Instance.GetFashionByRewardId(theReward.FashionReward.RewardId);
                    temp6.GetComponent<FashionItemUI>().SetFashionItemInfo(fashionInfo);
                    break;
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet: //宠物
                    GameObject temp7 = Instantiate(pet) as GameObject;
                    temp7.transform.parent = rewardPanel.transform;
                    temp7.transform.localScale = Vector3.one;
                    temp7.transform.localPosition = new Vector3(StartX + i * Distance, 0, 0);
                    temp7.GetComponent<IRewardSet>().SetThisRewardInfo(theReward);
                    break;
            }
        }
        /// <summary>
        /// Waits delay seconds and does nothing else.
        /// </summary>
        public IEnumerator CloseCount(float delay)
        {
            yield return new WaitForSeconds(delay);
        }
    }
}
