/*
 * Runs the stage-chest opening popup. On open it picks the gold chest for a boss chest or the
 * silver one otherwise, then plays its appear animation. The chest opens on a tap or after a
 * countdown. A Spine event during the open animation on track 1 uses up the chest through
 * EDStageChestManager and spawns smoke. It then lays out reward prefabs that tween to five or
 * three preset positions. Update drives both the auto-open countdown and an auto-close four
 * seconds after the rewards appear. On close, the popup runs the next queued Spine action, or else
 * shows the next pending stage chest.
 */
using FensaVel.UI;
using Spine;
using System;
using System.Collections;
using UnityEngine;
using IxdeZo.Data;
using System.Collections.Generic;

namespace IxdeZo.UI
{
    public class GeniusChestPopupUI : MMUIBaseWindow
    {
        /// <summary>
        /// Prizes created for the current showing; cleared at the start of each ShowAllReward.
        /// </summary>
        private List<GameObject> RewardItem = new List<GameObject>();
        /// <summary>
        /// Target local positions, picked by reward index, used only when there are exactly five
        /// rewards.
        /// </summary>
        [SerializeField]
        private Vector3[] FivePositions = new Vector3[5];
        /// <summary>
        /// Used for every reward count other than five; reward index i selects the slot.
        /// </summary>
        [SerializeField]
        private Vector3[] ThreePositions = new Vector3[3];
        private Transform bg;
        private GameObject goldChest;
        private GameObject silverChest;
        private GameObject particle;
        private GameObject click;
        private Transform rewardPanel;
        private GameObject light1;
        private GameObject label_tips;
        [SerializeField]
        private GameObject particlePrefab;
        [SerializeField]
        private GameObject itemPrefab;
        [SerializeField]
        private GameObject equipPrefab;
        [SerializeField]
        private GameObject commonPrefab;
        [SerializeField]
        private GameObject geniusPrefab;
        [SerializeField]
        private GameObject OrangeEffect;
        [SerializeField]
        private GameObject yanwu;
        private EDStageChestInfo thisChestInfo;
        private List<CommonRewardData> RewardList;
        private bool IsBoss;
        /// <summary>
        /// False from Reset until OpenChest; while false, Update runs the countdown.
        /// </summary>
        private bool IsShow;
        /// <summary>
        /// Seconds counted since Reset while the chest is unopened; it includes the time the appear
        /// animation plays.
        /// </summary>
        private float timeDelay;
        /// <summary>
        /// Set by ShowFrag; while true, Update counts toward auto-close.
        /// </summary>
        private bool IsGet;
        private float closeDelay;
        /// <summary>
        /// Smoke from the last opening, destroyed by the next Reset.
        /// </summary>
        private GameObject distEffect;
        /// <summary>
        /// Either goldChest or silverChest, chosen on each open.
        /// </summary>
        private GameObject chest;

        private void Update()
        {
            if (!IsShow && this.gameObject.activeSelf)
            {
                timeDelay += Time.deltaTime;
                // The label shows the whole seconds left, (int)(5 - elapsed), counting down: at
                // 1.3 s it reads 3, and at 4.0 s it reads 1.
                label_tips.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_134", ((int)(5f - timeDelay)).ToString());
                // After four seconds the chest opens by itself. OpenChest sets IsShow, so this
                // fires once.
                if (timeDelay > 4f)
                {
                    OpenChest(this.gameObject);
                }
            }

            if (IsGet && this.gameObject.activeSelf)
            {
                closeDelay += Time.deltaTime;
                // Four seconds after the rewards appear the window closes itself; this runs only
                // while the object is active.
                if (closeDelay > 4f)
                {
                    Singleton<MMUIManager>.Instance.CloseWindow("GeniusChestPopup");
                }
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();
            bg = MMUIHelper.FindDeepChild(this.gameObject, "bg");
            goldChest = MMUIHelper.FindDeepChild(this.gameObject, "goldChestSpine").gameObject;
            silverChest = MMUIHelper.FindDeepChild(this.gameObject, "silverChestSpine").gameObject;
            click = MMUIHelper.FindDeepChild(this.gameObject, "clickArea").gameObject;
            rewardPanel = MMUIHelper.FindDeepChild(this.gameObject, "rewardPanel");
            light1 = MMUIHelper.FindDeepChild(this.gameObject, "light").gameObject;
            label_tips = MMUIHelper.FindDeepChild(this.gameObject, "label_tips").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(click).onClick = OpenChest;

            // These handlers are added once and stay for every later opening. When the appear
            // animation on track 0 completes, the tap area, light and tips are revealed, so the
            // chest can be tapped only after it has appeared.
            goldChest.GetComponent<SkeletonAnimation>().state.Complete += delegate (Spine.AnimationState state, int trackIndex, int Loop)
            {
                if (trackIndex == 0)
                {
                    click.SetActive(true);
                    light1.gameObject.SetActive(true);
                    label_tips.SetActive(true);
                }
            };

            goldChest.GetComponent<SkeletonAnimation>().state.Event += delegate (Spine.AnimationState state, int trackIndex, Spine.Event e)
            {
                // Every Spine event raised on track 1, where OpenChest plays "open", calls
                // ShowFrag.
                if (trackIndex == 1)
                {
                    ShowFrag();
                }
            };

            silverChest.GetComponent<SkeletonAnimation>().state.Complete += delegate (Spine.AnimationState state, int trackIndex, int loop)
            {
                if (trackIndex == 0)
                {
                    click.SetActive(true);
                    light1.gameObject.SetActive(true);
                    label_tips.SetActive(true);
                }
            };

            silverChest.GetComponent<SkeletonAnimation>().state.Event += delegate (Spine.AnimationState state, int trackIndex, Spine.Event e)
            {
                if (trackIndex == 1)
                {
                    ShowFrag();
                }
            };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Everything is hidden first; Reset then shows only the chosen chest.
            light1.gameObject.SetActive(false);
            goldChest.SetActive(false);
            silverChest.SetActive(false);
            label_tips.SetActive(false);
            // Without the StageChest key, the chest info and rewards from the previous opening are
            // reused.
            if (hash.Contains("StageChest"))
            {
                thisChestInfo = hash["StageChest"] as EDStageChestInfo;
                RewardList = thisChestInfo.RewardList;
            }
            IsBoss = thisChestInfo.IsBoss;
            if (IsBoss)
            {
                chest = goldChest;
            }
            else
            {
                chest = silverChest;
            }
            Reset();
        }

        /// <summary>
        /// Restores the unopened state: flags and timers are zeroed, the tap area stays hidden
        /// until appear completes, and old rewards and smoke are removed. Space-close is disabled
        /// until the rewards have appeared.
        /// </summary>
        private void Reset()
        {
            IsShow = false;
            IsGet = false;
            timeDelay = 0f;
            closeDelay = 0f;
            chest.SetActive(true);
            click.SetActive(false);
            if (distEffect != null)
            {
                UnityEngine.Object.Destroy(distEffect);
            }
            // Restarts appear on track 0, whose completion re-enables the tap area.
            chest.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "appear", false);
            label_tips.gameObject.SetActive(true);
            WindowInfo.EnableSpaceClose = false;
            MMUIHelper.DestroyAllChildren(rewardPanel);
        }

        private void ShowFrag()
        {
            // The chest is used up in the manager before any reward is drawn. IsGet then starts
            // the auto-close timer.
            Singleton<EDStageChestManager>.Instance.UseStageChest(thisChestInfo);

            light1.SetActive(false);
            IsGet = true;

            ShowAllReward();

            //显示爆炸效果
            GameObject go = GameObject.Instantiate(yanwu) as GameObject;
            go.transform.parent = MMUIHelper.FindDeepChild(this.gameObject, "bg");
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // Draws the smoke one sorting step above the chest renderer, so it covers the chest.
            go.GetComponentInChildren<Renderer>().sortingOrder = chest.GetComponent<Renderer>().sortingOrder + 1;
            distEffect = go;
        }

        private void ShowAllReward()
        {
            MMUIHelper.DestroyAllChildren(rewardPanel);

            RewardItem.Clear();
            // Puts the reward panel two steps above this window's panel.
            rewardPanel.GetComponent<UIPanel>().sortingOrder = this.GetComponent<UIPanel>().sortingOrder + 2;
            Vector3[] vector3s = new Vector3[RewardList.Count];
            // Only a count of exactly five uses the five-slot layout; any other count uses the
            // three-slot layout.
            if (RewardList.Count == 5)
            {
                vector3s = FivePositions;
            }
            else
            {
                vector3s = ThreePositions;
            }
            //生成奖励
            for (var i = 0; i < RewardList.Count; i++)
            {
                StartCoroutine(GenerateReward(RewardList[i], i, vector3s));
            }

            // Space-close is enabled after 0.2 × (count + 1) seconds; with five rewards that is
            // 1.2 s, after the last one spawns at 0.4 s.
            TimeHelper.StartDelayAction(delegate ()
            {
                WindowInfo.EnableSpaceClose = true;
            }, 0.2f * (RewardList.Count + 1));
        }

        private void CloseMyself()
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GeniusChestPopup");
        }

        public IEnumerator GenerateReward(CommonRewardData theReward, int i, Vector3[] position)
        {
            // The delay staggers the rewards: index 0 appears at once and index 2 after 0.2 s.
            yield return new WaitForSeconds(0.1f * i);
            // Chooses the prefab by reward type; a type not listed here creates nothing.
            switch (theReward.RewardType)
            {
                case CommonRewardType.Gold:
                case CommonRewardType.Diamond:
                case CommonRewardType.Honour:
                case CommonRewardType.Melten:
                    CreateShowItem(position, commonPrefab, rewardPanel, theReward, i);
                    break;
                case CommonRewardType.Equip:
                    CreateShowItem(position, equipPrefab, rewardPanel, theReward, i);
                    break;
                case CommonRewardType.GeniusFrag:
                    CreateShowItem(position, geniusPrefab, rewardPanel, theReward, i);
                    break;
                case CommonRewardType.Item:
                    CreateShowItem(position, itemPrefab, rewardPanel, theReward, i);
                    break;
            }
        }

        public override void OnWindowClose(Hashtable hash)
        {
            base.OnWindowClose(hash);
            // Removes the boss particle effect spawned by OpenChest.
            if (particle != null)
            {
                UnityEngine.Object.Destroy(particle);
            }
            // A waiting Spine action takes priority: exactly one is dequeued and run. The first
            // pending stage chest is passed to RewardHelper.ShowStageChest only when that queue is
            // empty.
            if (Singleton<SpineManager>.Instance.OpenSpineQueue.Count > 0)
            {
                Action act = Singleton<SpineManager>.Instance.OpenSpineQueue.Dequeue();
                act.Invoke();
            }
            else
            {
                if (Singleton<EDStageChestManager>.Instance.CurrentStageChestInfo.Count > 0)
                {
                    EDStageChestInfo eDStageChestInfo = Singleton<EDStageChestManager>.Instance.CurrentStageChestInfo[0];
                    RewardHelper.ShowStageChest(eDStageChestInfo);
                }
            }
        }

        /// <summary>
        /// Creates one prize at the panel origin and tweens it to positions[i] in 0.25 s.
        /// </summary>
        public void CreateShowItem(Vector3[] positions, GameObject prefab, Transform target, CommonRewardData reward, int i)
        {
            GameObject prize = GameObject.Instantiate(prefab) as GameObject;
            prize.GetComponent<IRewardSet>().SetThisRewardInfo(reward);
            prize.transform.localScale = Vector3.one;
            prize.transform.parent = target.transform;
            // Setting the parent keeps the world transform and so changes the local scale; the
            // scale is set again after parenting to restore it.
            prize.transform.localScale = Vector3.one;
            prize.transform.localPosition = Vector3.zero;
            if (prize.GetComponent<TweenPosition>() == null)
            {
                prize.AddComponent<TweenPosition>();
            }
            // Gold equipment gets the orange effect, drawn behind the prize widget through
            // RenderQueueModifier. It stays hidden until the tween finishes, so it appears only
            // once the prize is in place.
            if (reward.RewardType == CommonRewardType.Equip && reward.Equip.EquipColor == EquipColor.Gold)
            {
                GameObject Effect = GameObject.Instantiate(OrangeEffect) as GameObject;
                Effect.transform.parent = prize.transform;
                Effect.transform.localScale = Vector3.one;
                Effect.transform.localPosition = Vector3.zero;
                Effect.AddComponent<RenderQueueModifier>();
                Effect.GetComponent<RenderQueueModifier>().m_target = prize.GetComponent<UIWidget>();
                Effect.GetComponent<RenderQueueModifier>().m_type = RenderQueueModifier.RenderType.BACK;
                Effect.SetActive(false);
                EventDelegate onFinished = new EventDelegate(delegate
                {
                    Effect.SetActive(true);
                });
                prize.GetComponent<TweenPosition>().AddOnFinished(onFinished);
            }
            prize.GetComponent<TweenPosition>().to = positions[i];
            prize.GetComponent<TweenPosition>().duration = 0.25f;
            prize.GetComponent<TweenPosition>().PlayForward();
            RewardItem.Add(prize);
        }

        /// <summary>
        /// Used for both the tap and the countdown.
        /// </summary>
        private void OpenChest(GameObject button)
        {
            if (IsBoss)
            {
                // Only boss chests spawn the particle effect under bg; OnWindowClose destroys it.
                particle = GameObject.Instantiate(particlePrefab) as GameObject;
                particle.transform.SetParent(bg);
                particle.transform.localScale = new Vector3(640, 640, 640);
                particle.transform.localPosition = Vector3.zero;
            }
            this.GetComponent<AudioSource>().Play();
            // Setting IsShow stops the countdown in Update.
            IsShow = true;
            timeDelay = 0f;
            label_tips.SetActive(false);
            // Plays "open" on track 1, so its events call ShowFrag, while track 0's completion
            // handler is left to appear.
            chest.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "open", false);
            // Hiding the tap area stops a second tap from opening the chest again.
            click.SetActive(false);
        }
    }
}
