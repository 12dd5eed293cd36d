/*
 * Draws one stage slot on the map: the stage name and one of two sprites, depending on whether the
 * stage is below the hero's highest stage. It also shows a marker when this is the selected stage,
 * and the figure for the player's hero class on the highest stage. It redraws whenever data is
 * assigned, and subscribes once to BigMapWindowUI.SelectChangeEvent so selection changes redraw it
 * too; OnDestroy removes that subscription. Tapping the hero plays a jump once, and a completion
 * handler then returns the figure to a looping idle.
 */
using FensaVel.UI;
using Spine;
using UnityEngine;

using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class StageItemUI : MonoBehaviour
    {
        private GameObject selected;
        private GameObject stageSprite;
        private GameObject stageId;
        private UILabel label_sId;

        private Transform curParent;
        private GameObject fight;
        private GameObject hero1;
        private GameObject hero2;
        private GameObject hero3;
        private GameObject hero4;

        private GameObject click;

        [SerializeField]
        StageInfo thisStageInfo;

        private StageChestInfo thisStageChestInfo;

        void Awake()
        {
            LoadContent();
        }

        void Start()
        {
            InitializeSpineEvent(hero1);
            InitializeSpineEvent(hero2);
            InitializeSpineEvent(hero3);
            InitializeSpineEvent(hero4);
            UIEventListener.Get(click).onClick = ClickHeroSpine;
        }

        /// <summary>
        /// Guards the static event subscription. SetStageInfo runs every time the slot is given a
        /// stage, and without this flag each call would add another handler.
        /// </summary>
        private bool isEventExisted = false;
        void OnDestroy()
        {
            // The static event keeps a reference to this item, so the handler must be removed
            // here. Otherwise the event would keep calling RefreshUI on a destroyed object.
            if(isEventExisted)
            {
                BigMapWindowUI.SelectChangeEvent -= RefreshUI;
                isEventExisted = false;
            }
        }

        /// <summary>
        /// NGUI sends OnClick to the object that was clicked. Setting CurSelectId raises
        /// SelectChangeEvent, so every subscribed slot updates its marker before the stage popup
        /// opens.
        /// </summary>
        void OnClick()
        {
            BigMapWindowUI.CurSelectId = thisStageInfo.ID;
            Singleton<MMUIManager>.Instance.OpenWindow("StagePopup", MMUIHelper.Hash("StageInfo", thisStageInfo));
        }

        void LoadContent()
        {
            selected = MMUIHelper.FindDeepChild(gameObject, "select").gameObject;
            stageId = MMUIHelper.FindDeepChild(gameObject, "stageIdBg").gameObject;
            label_sId = MMUIHelper.FindDeepChild<UILabel>(stageId, "label_sId");

            curParent = MMUIHelper.FindDeepChild(gameObject, "curParent");
            fight = curParent.transform.FindChild("fight").gameObject;
            hero1 = curParent.transform.FindChild("hero1").gameObject;
            hero2 = curParent.transform.FindChild("hero2").gameObject;
            hero3 = curParent.transform.FindChild("hero3").gameObject;
            hero4 = curParent.transform.FindChild("hero4").gameObject;
            click = curParent.transform.FindChild("click").gameObject;

            stageSprite = gameObject;
        }

        public void SetStageInfo(StageInfo stage)
        {
            thisStageInfo = stage;
            RefreshUI();

            if (!isEventExisted)
            {
                BigMapWindowUI.SelectChangeEvent += RefreshUI;
                isEventExisted = true;
            }
        }

        void RefreshUI()
        {
            stageId.SetActive(true);
            label_sId.text = thisStageInfo.LocalName;
            // Stages below CurMaxStage use one sprite, and the highest stage and those above use
            // the other. Both the sprite and the button's normal sprite are set so the button
            // keeps showing it.
            if (thisStageInfo.ID < User.Me.CurHero.CurMaxStage)
            {
                stageSprite.GetComponent<UISprite>().spriteName = "chakanditu_2_2";
                stageSprite.GetComponent<UIButton>().normalSprite = "chakanditu_2_2";
            }
            else
            {
                stageSprite.GetComponent<UISprite>().spriteName = "chakanditu_2_1";
                stageSprite.GetComponent<UIButton>().normalSprite = "chakanditu_2_1";
            }

            if (thisStageInfo.ID == BigMapWindowUI.CurSelectId)
                selected.SetActive(true);
            else
                selected.SetActive(false);

            RefreshCurMaxUI();
        }

        void RefreshCurMaxUI()
        {
            // All four figures are hidden first, so a slot that no longer holds the highest stage,
            // or a change of class, leaves no figure behind. Then only the current class's figure
            // is shown, and only on the highest stage.
            hero1.SetActive(false);
            hero2.SetActive(false);
            hero3.SetActive(false);
            hero4.SetActive(false);
            if (thisStageInfo.ID == User.Me.CurHero.CurMaxStage)
            {
                fight.SetActive(true);

                switch (User.Me.CurHero.HeroType)
                {
                    case HeroType.Knight:
                        hero1.SetActive(true);
                        break;
                    case HeroType.Warrior:
                        hero2.SetActive(true);
                        break;
                    case HeroType.Archer:
                        hero3.SetActive(true);
                        break;
                    case HeroType.Mage:
                        hero4.SetActive(true);
                        break;
                }
            }
            else
                fight.SetActive(false);
        }

        private void ClickHeroSpine(GameObject button)
        {
            GameObject heroObj = null;
            switch (User.Me.CurHero.HeroType)
            {
                case HeroType.Knight:
                    heroObj = hero1;
                    break;
                case HeroType.Warrior:
                    heroObj = hero2;
                    break;
                case HeroType.Archer:
                    heroObj = hero3;
                    break;
                case HeroType.Mage:
                    heroObj = hero4;
                    break;
            }

            // Track 1 plays "jump" once. The Complete handler added in InitializeSpineEvent then
            // sets "idle" looping on track 0.
            SkeletonAnimation ske = heroObj.GetComponent<SkeletonAnimation>();
            ske.Reset();
            ske.state.SetAnimation(1, "jump", false);
        }

        void InitializeSpineEvent(GameObject spine)
        {
            SkeletonAnimation animation = spine.GetComponent<SkeletonAnimation>();
            animation.state.Complete += delegate (Spine.AnimationState state, int trackIndex, int loopCount)
            {
                // Only completions on track 1, where the jump plays, restart the idle. The looping
                // idle runs on track 0 and is ignored here.
                if (trackIndex == 1)
                {
                    animation.state.SetAnimation(0, "idle", true);
                }
            };
        }
    }
}
