/*
 * Runs the adventure board window, where dice throws move the hero along a map and a step grid.
 * LoadContent finds the child objects by name and must run before OnInitialize, which binds the
 * click handlers and spawns the hero clones under the two movement controllers. The throw buttons
 * pass through CheckCachedEvents and a throw-count check before asking AdventureManager to throw.
 * Results come back as messages on the "Adventure" channel to DataEventHandler, which plays the
 * dice animation, then walks both controllers and later shows the reward or event.
 * _curMovingStatus is set in that handler and read by JumpWalking when the walk is skipped.
 */
namespace IxdeZo.UI {
    using CodeStage.AntiCheat.ObscuredTypes;
    using com.alriro.lib.core;
    using IxdeZo.Data;
    using FensaVel.Helper;
    using FensaVel.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [LuaCallCSharp(GenFlag.No), Hotfix(HotfixFlag.Stateless)]
    public class AdventureWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// Both controllers are always moved together, with the same step count or batch, in
        /// DataEventHandler.
        /// </summary>
        private MapMoveController _mapController;
        private StepGridController _stepController;
        private DiceAniController _diceAniController;
        /// <summary>
        /// Only the x scale is changed, so the bar's width shows the grid fraction; see
        /// RefreshTempProgress.
        /// </summary>
        private Transform _mapFillProgress;
        private UILabel _label_progress;
        private UILabel _label_recover;
        private UILabel _label_times;
        private UILabel _label_mapName;
        private UILabel _label_specialPrice;
        private GameObject _btn_cachedEvents;
        private UILabel _label_cacheEventsNum;
        /// <summary>
        /// Shown while the heroes walk and hidden on walk-down, on jump, and when the window opens;
        /// its jump child skips the walk.
        /// </summary>
        private GameObject _walkingMask;
        private GameObject _btn_jump;
        /// <summary>
        /// Two clones of the same hero prefab, one under the map controller and one under the step
        /// controller, made in CreateHeroSpine.
        /// </summary>
        private SkeletonAnimation _heroInMap;
        private SkeletonAnimation _heroInStep;
        private Transform _rightDragonBall;
        /// <summary>
        /// Child of _rightDragonBall that is active only while seven or more dragon balls are held.
        /// </summary>
        private GameObject _fullDragonBallEffect;
        private GameObject _changeMask;
        /// <summary>
        /// Its children are the collected-ball sprites in order; PlayGetBallEffect also finds them
        /// by the name "ball" plus the ball number.
        /// </summary>
        private Transform _leftBallParent;
        private UILabel _throwTimeToday;
        private GameObject _rulePage;
        private GameObject _btn_rule;
        [SerializeField]
        private SkeletonAnimation[] _heros;
        [SerializeField]
        private Transform _singleEffect;
        [SerializeField]
        private Transform _leftBallEffect;
        private GameObject _btn_SingleThrow;
        private GameObject _btn_TenThrow;
        private GameObject _btn_SpecialThrow;
        private GameObject _btn_checkTotem;
        private GameObject _btn_back;
        /// <summary>
        /// Set when a single or ten throw result arrives. Before any throw it holds SingleMoving,
        /// the enum's zero value, and it keeps its last value between throws.
        /// </summary>
        private MovingStatus _curMovingStatus;

        /// <summary>
        /// Uses a deep search by name for every child. _label_cacheEventsNum, _btn_jump and
        /// _fullDragonBallEffect are searched under their parents instead of the whole window, so
        /// those parents must be found first.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            this._mapController = MMUIHelper.FindDeepChild<MapMoveController>(base.gameObject, "backMap");
            this._stepController = MMUIHelper.FindDeepChild<StepGridController>(base.gameObject, "walkRoad");
            this._diceAniController = MMUIHelper.FindDeepChild<DiceAniController>(base.gameObject, "diceAniController");
            this._btn_SingleThrow = MMUIHelper.FindDeepChild(base.gameObject, "btn_diceOnce").gameObject;
            this._btn_TenThrow = MMUIHelper.FindDeepChild(base.gameObject, "btn_diceTence").gameObject;
            this._btn_SpecialThrow = MMUIHelper.FindDeepChild(base.gameObject, "btn_speDice").gameObject;
            this._mapFillProgress = MMUIHelper.FindDeepChild(base.gameObject, "mapFillProgress");
            this._label_progress = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_mapProgress");
            this._label_recover = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_recover");
            this._label_times = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_times");
            this._label_mapName = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_mapName");
            this._btn_cachedEvents = MMUIHelper.FindDeepChild(base.gameObject, "cachedEvents").gameObject;
            this._label_cacheEventsNum = MMUIHelper.FindDeepChild<UILabel>(this._btn_cachedEvents, "num");
            this._walkingMask = MMUIHelper.FindDeepChild(base.gameObject, "walkingMask").gameObject;
            this._btn_jump = MMUIHelper.FindDeepChild(this._walkingMask, "jump").gameObject;
            this._btn_back = MMUIHelper.FindDeepChild(base.gameObject, "btn_back").gameObject;
            this._btn_checkTotem = MMUIHelper.FindDeepChild(base.gameObject, "btn_checkTotem").gameObject;
            this._rightDragonBall = MMUIHelper.FindDeepChild(base.gameObject, "rightBall");
            this._fullDragonBallEffect = MMUIHelper.FindDeepChild(this._rightDragonBall.gameObject, "TB_03").gameObject;
            this._leftBallParent = MMUIHelper.FindDeepChild(base.gameObject, "leftGrid");
            this._changeMask = MMUIHelper.FindDeepChild(base.gameObject, "changeMask").gameObject;
            this._throwTimeToday = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_throwTimeToday");
            this._label_specialPrice = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_specialPrice");
            this._rulePage = MMUIHelper.FindDeepChild(base.gameObject, "rulePage").gameObject;
            this._btn_rule = MMUIHelper.FindDeepChild(base.gameObject, "btn_rule").gameObject;
        }

        /// <summary>
        /// Assigns onClick rather than adding to it, so each button has exactly this one handler.
        /// The right dragon ball itself works as the wish button. CreateHeroSpine runs last because
        /// it needs _heros and the controllers found in LoadContent.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(this._btn_SingleThrow).onClick = new UIEventListener.VoidDelegate(this.SingleThrow);
            UIEventListener.Get(this._btn_TenThrow).onClick = new UIEventListener.VoidDelegate(this.TenThrow);
            UIEventListener.Get(this._btn_SpecialThrow).onClick = new UIEventListener.VoidDelegate(this.SpecialThrow);
            UIEventListener.Get(this._btn_cachedEvents).onClick = new UIEventListener.VoidDelegate(this.OpenCachedEvent);
            UIEventListener.Get(this._btn_jump).onClick = new UIEventListener.VoidDelegate(this.JumpWalking);
            UIEventListener.Get(this._btn_back).onClick = new UIEventListener.VoidDelegate(this.Back);
            UIEventListener.Get(this._btn_checkTotem).onClick = new UIEventListener.VoidDelegate(this.CheckTotem);
            UIEventListener.Get(this._rightDragonBall.gameObject).onClick = new UIEventListener.VoidDelegate(this.DragonWish);
            UIEventListener.Get(this._btn_rule).onClick = new UIEventListener.VoidDelegate(this.OpenRulePage);
            this.CreateHeroSpine();
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            this.RefreshUI();
            // The masks are hidden after the refresh, so a window reopened mid-walk or mid map
            // change is not left blocked.
            this._walkingMask.SetActive(false);
            this._changeMask.SetActive(false);
        }

        /// <summary>
        /// Snaps the whole window to AdventureManager's current state: heroes idle, both
        /// controllers at their stored location, the map background, progress from CurGridId, throw
        /// counts, cached events and balls. It is called on open, on jump, halfway through a map
        /// change, and after throw time is recovered.
        /// </summary>
        public void RefreshUI()
        {
            this.SetHeroAnimation(this._heroInMap, "idle");
            this.SetHeroAnimation(this._heroInStep, "idle");
            this._stepController.RefreshLocation();
            this._mapController.RefreshLocation();
            this._mapController.SetMapBg(AdventureManager.Instance.CurMap.MapBgName);
            this.RefreshTempProgress(AdventureManager.Instance.CurGridId);
            this.RefreshThrowInfo();
            this.RefreshCachedEventInfo();
            this.RefreshDragonBalls();
            this._label_mapName.text = AdventureManager.Instance.CurMap.LocalMapName;
            this._label_specialPrice.text = UniData.Instance.SpecialThrowPrice.ToString();
            // The width is chosen by UIAdjust between 720 and 960, the same helper CreateHeroSpine
            // uses for the hero offsets.
            this._stepController.GetComponent<UISprite>().width = (int) UIAdjust.GetAdjustValue(720f, 960f);
        }

        private void RefreshMapTex(int mapId)
        {
        }

        /// <summary>
        /// Treats grid as a percentage. For example, grid 45 gives an x scale of 0.45 and passes
        /// 0.45 to the formatted text; values above 100 give a scale above 1.
        /// </summary>
        private void RefreshTempProgress(int grid)
        {
            this._mapFillProgress.localScale = new Vector3((((float) grid) / 100f), 1f, 1f);
            this._label_progress.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_60", new object[] { ((float) grid) / 100f });
        }

        private void RefreshThrowInfo()
        {
            // The recover text is built from the counter's current value and is hidden once the
            // throw time is full.
            this._label_recover.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_61", new object[] { MMUIHelper.GetRecoverString((int) AdventureManager.Instance.ThrowCounter.CurValue) });
            this._label_recover.gameObject.SetActive(!AdventureManager.Instance.IsThrowTimeFull);
            this._label_times.text = AdventureManager.Instance.LeftThrowTime.ToString() + "/" + UniData.Instance.MaxThrowTime;
            // Defaults to today's count out of 10 at height 30. It is replaced by a message at
            // height 20 when seven balls are held, which takes priority, or else when ten throws
            // have been made today. For example, 4 throws with 7 balls shows the ball message, not
            // "4/10".
            this._throwTimeToday.text = AdventureManager.Instance.ThrowTimeToday + "/10";
            this._throwTimeToday.GetComponent<UILabel>().height = 30;
            if (AdventureManager.Instance.DragonBallNum >= 7)
            {
                this._throwTimeToday.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_62");
                this._throwTimeToday.GetComponent<UILabel>().height = 20;
            }
            else if (AdventureManager.Instance.ThrowTimeToday >= 10)
            {
                this._throwTimeToday.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_63");
                this._throwTimeToday.GetComponent<UILabel>().height = 20;
            }
        }

        private void RefreshCachedEventInfo()
        {
            // The count label is set even when the button is hidden, so it reads 0 in that case.
            int count = AdventureManager.Instance.CachedEventList.Count;
            this._btn_cachedEvents.SetActive(count > 0);
            this._label_cacheEventsNum.text = count.ToString();
        }

        private void RefreshDragonBalls()
        {
            // Children below DragonBallNum get depth 15 and the rest depth 5. With 3 balls,
            // children 0 to 2 get 15 and the others get 5.
            for (int i = 0; i < this._leftBallParent.childCount; i++)
            {
                if (i < AdventureManager.Instance.DragonBallNum)
                {
                    this._leftBallParent.GetChild(i).GetComponent<UISprite>().depth = 15;
                }
                else
                {
                    this._leftBallParent.GetChild(i).GetComponent<UISprite>().depth = 5;
                }
            }
            this._fullDragonBallEffect.SetActive(AdventureManager.Instance.DragonBallNum >= 7);
        }

        /// <summary>
        /// Clones the current hero's prefab twice. A hero ID of 0, or one above the array length,
        /// throws IndexOutOfRangeException. Each clone renders against this window's Panel, is
        /// parented under its controller, is offset through UIAdjust and is scaled: 100 on the map
        /// and 80 on the step grid.
        /// </summary>
        private void CreateHeroSpine()
        {
            int heroIndex = User.Me.CurHero.ID - 1;
            this._heroInMap = UnityEngine.Object.Instantiate<SkeletonAnimation>(this._heros[heroIndex]);
            this._heroInStep = UnityEngine.Object.Instantiate<SkeletonAnimation>(this._heros[heroIndex]);
            this._heroInMap.GetComponent<SpineRenderModifier>().TargetPanel = this.Panel;
            this._heroInMap.transform.SetParent(this._mapController.transform);
            this._heroInMap.transform.localPosition = new Vector3(UIAdjust.GetAdjustValue(-280f, -400f), -40f, 0f);
            this._heroInMap.transform.localScale = new Vector3(100f, 100f, 100f);
            this._heroInStep.GetComponent<SpineRenderModifier>().TargetPanel = this.Panel;
            this._heroInStep.transform.SetParent(this._stepController.transform);
            this._heroInStep.transform.localPosition = new Vector3(UIAdjust.GetAdjustValue(-300f, -420f), -46f, 0f);
            this._heroInStep.transform.localScale = new Vector3(80f, 80f, 80f);
        }

        public override void InitEventListener()
        {
            // RemoveEventListener passes a new delegate for the same method and target, and such
            // delegates compare equal, so it removes the one added here.
            MessageManager.Instance.AddListener(new MessageDelegate(this.DataEventHandler), "Adventure");
        }

        public override void RemoveEventListener()
        {
            MessageManager.Instance.RemoveListener(new MessageDelegate(this.DataEventHandler), "Adventure");
        }

        /// <summary>
        /// Dispatches by message key; keys not listed here are ignored.
        /// </summary>
        private void DataEventHandler(string key, Hashtable hash)
        {
            if (key == "UpdateRecoverTime")
            {
                this.RefreshThrowInfo();
            }
            else if (key == "SingleThrow")
            {
                // The status is stored before the dice animation, so JumpWalking knows the throw
                // kind even if it is pressed during the walk.
                this._curMovingStatus = MovingStatus.SingleMoving;
                this.RefreshThrowInfo();
                // Captured for the callback: the dice animation plays first, then both controllers
                // move the same count while the mask blocks input and the heroes walk.
                int moveNum = AdventureManager.Instance.CachedSingleResult.DiceNum;
                this._diceAniController.PerformSingleAni(moveNum, delegate
                {
                    this._mapController.Move(moveNum);
                    this._stepController.Move(moveNum);
                    this._walkingMask.SetActive(true);
                    this.SetHeroAnimation(this._heroInMap, "walk");
                    this.SetHeroAnimation(this._heroInStep, "walk");
                });
            }
            else if (key == "TenThrow")
            {
                this._curMovingStatus = MovingStatus.TenMoving;
                this.RefreshThrowInfo();
                // Holds one step count per throw in the batch and is passed whole to both
                // controllers.
                int[] moveNumResults = AdventureManager.Instance.GetTenThrowNums();
                this._diceAniController.PerformTenAni(moveNumResults, delegate
                {
                    this._mapController.Move(moveNumResults);
                    this._stepController.Move(moveNumResults);
                    this._walkingMask.SetActive(true);
                    this.SetHeroAnimation(this._heroInMap, "walk");
                    this.SetHeroAnimation(this._heroInStep, "walk");
                });
            }
            else if (key == "SingleWalkDown")
            {
                // End of a single walk: heroes go back to idle and the mask is hidden, then the
                // result is shown through HandleCheckSingle before CheckEnd is called.
                this.SetHeroAnimation(this._heroInMap, "idle");
                this.SetHeroAnimation(this._heroInStep, "idle");
                this._walkingMask.SetActive(false);
                this.HandleCheckSingle();
                AdventureManager.Instance.CheckEnd();
            }
            else if (key == "CheckTen")
            {
                int index = (int) hash["Index"];
                ThrowResult result = AdventureManager.Instance.CachedTenResultList[index];
            }
            else if (key == "RefreshTempProgress")
            {
                // The hash must hold a boxed int under "TempGrid"; a boxed value of any other type
                // makes this unboxing cast throw InvalidCastException.
                int tempGrid = (int) hash["TempGrid"];
                this.RefreshTempProgress(tempGrid);
            }
            else if (key == "RefreshCachedEvents")
            {
                this.RefreshCachedEventInfo();
            }
            else if (key == "TenThrowWalkDown")
            {
                this.SetHeroAnimation(this._heroInMap, "idle");
                this.SetHeroAnimation(this._heroInStep, "idle");
                this._walkingMask.SetActive(false);
                // Rewards from a ten-throw walk go to AdvTenRewardPopup instead of the
                // single-reward path.
                MMUIManager.Instance.OpenWindow("AdvTenRewardPopup");
                AdventureManager.Instance.CheckEnd();
            }
            else if (key == "NextEvent")
            {
                MMUIManager.Instance.OpenWindow("AdvTenRewardPopup");
            }
            else if (key == "GetDragonBall")
            {
                // The ball count after the gain is used as the ball id, so gaining the third ball
                // plays the effect on the child named "ball3".
                this.PlayGetBallEffect((int) AdventureManager.Instance.DragonBallNum);
                this.RefreshDragonBalls();
            }
            else if (key == "GotoNextMap")
            {
                this.PlayChangeMapAnimation();
            }
            else if (key == "DragonWishOver")
            {
                // Refreshes the throw info as well, because the today label changes with the
                // seven-ball threshold.
                this.RefreshDragonBalls();
                this.RefreshThrowInfo();
            }
            else if (key == "RecoverThrowTime")
            {
                // Calls RefreshUI, not just RefreshThrowInfo, so the whole window is rebuilt from
                // the manager.
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_269") });
                this.RefreshUI();
            }
        }

        [Button]
        private void Test()
        {
            // Calls AdventureManager.SingleThrow directly, skipping the cached-event prompt, the
            // throw-count check and the Server_ call that SingleThrow(GameObject) uses.
            AdventureManager.Instance.SingleThrow();
        }

        [Button]
        private void TestGroup()
        {
            AdventureManager.Instance.TenThrow(10);
        }

        [Button]
        private void TestReset()
        {
            // Only sets the grid id; the view updates on the next RefreshUI.
            AdventureManager.Instance.CurGridId = 1;
        }

        /// <summary>
        /// With pending cached events the user must confirm first. After that, one throw left is
        /// enough to call the server; with none left, the buy page opens.
        /// </summary>
        private void SingleThrow(GameObject btn)
        {
            this.CheckCachedEvents(delegate {
                if (AdventureManager.Instance.LeftThrowTime > 0)
                {
                    AdventureManager.Instance.Server_SingleThrow();
                }
                else
                {
                    this.OpenBuyTimePage();
                }
            });
        }

        /// <summary>
        /// Only checks that at least one throw is left before asking the server. How many throws
        /// the batch uses is left to the manager.
        /// </summary>
        private void TenThrow(GameObject btn)
        {
            this.CheckCachedEvents(delegate {
                if (AdventureManager.Instance.LeftThrowTime > 0)
                {
                    AdventureManager.Instance.Server_TenThrow();
                }
                else
                {
                    this.OpenBuyTimePage();
                }
            });
        }

        private void SpecialThrow(GameObject btn)
        {
            // The diamond check comes before the cached-event prompt, so a user without enough
            // diamonds sees only the message. With enough, this opens the special dice on
            // _diceAniController and makes no server call here.
            if (User.Me.CurHero.Diamond < UniData.Instance.SpecialThrowPrice)
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_437") });
            }
            else
            {
                this.CheckCachedEvents(delegate {
                    if (AdventureManager.Instance.LeftThrowTime > 0)
                    {
                        this._diceAniController.ShowSpecialDice();
                    }
                    else
                    {
                        this.OpenBuyTimePage();
                    }
                });
            }
        }

        private void OpenCachedEvent(GameObject btn)
        {
            // The button is hidden when the list is empty, but the count is checked again here.
            // All pending events are handled through AdvTenRewardPopup.
            List<CachedAdvEvent> cachedEventList = AdventureManager.Instance.CachedEventList;
            if (cachedEventList.Count > 0)
            {
                MMUIManager.Instance.OpenWindow("AdvTenRewardPopup");
            }
        }

        /// <summary>
        /// Opens a popup chosen by grid type and passes the event. Other grid types do nothing, and
        /// only the totem types call FinishEvent here.
        /// </summary>
        private void HandleSingleCachedEvent(CachedAdvEvent cachedEvent)
        {
            switch (cachedEvent.GridType)
            {
                case AdvGridType.Businessman:
                    MMUIManager.Instance.OpenWindow("AdvBusinessPopup", MMUIHelper.Hash(new object[] { "CachedEvent", cachedEvent }));
                    break;

                case AdvGridType.Fight:
                    MMUIManager.Instance.OpenWindow("AdvFightPopup", MMUIHelper.Hash(new object[] { "CachedEvent", cachedEvent }));
                    break;

                case AdvGridType.Question:
                    MMUIManager.Instance.OpenWindow("QuestionPopup", MMUIHelper.Hash(new object[] { 
                        "QuestionInfo", cachedEvent.CachedQuestionInfo, "CachedEvent", cachedEvent
                     }));
                    break;

                case AdvGridType.Totem_HP:
                case AdvGridType.Totem_Attack:
                case AdvGridType.Totem_Hit:
                case AdvGridType.Totem_Dodge:
                case AdvGridType.Totem_Critical:
                case AdvGridType.Totem_Tenacity:
                {
                    // List.Find returns null when the hero has no totem of that type, and
                    // TotemPopup then receives null.
                    TotemInfo totemInfo = User.Me.CurHero.MyTotemInfo.Find(t => t.GridType == cachedEvent.GridType);
                    MMUIManager.Instance.OpenWindow("TotemPopup", MMUIHelper.Hash(new object[] { "TotemInfo", totemInfo }));
                    AdventureManager.Instance.FinishEvent(cachedEvent);
                    break;
                }
            }
        }

        /// <summary>
        /// Skips the walk by snapping to the manager's state with RefreshUI, which also sets the
        /// heroes to idle. It then does the same end-of-walk steps as SingleWalkDown or
        /// TenThrowWalkDown, chosen by _curMovingStatus, and always calls CheckEnd.
        /// </summary>
        private void JumpWalking(GameObject btn)
        {
            this.RefreshUI();
            this._walkingMask.SetActive(false);
            if (this._curMovingStatus == MovingStatus.SingleMoving)
            {
                this.HandleCheckSingle();
            }
            else if (this._curMovingStatus == MovingStatus.TenMoving)
            {
                MMUIManager.Instance.OpenWindow("AdvTenRewardPopup");
            }
            AdventureManager.Instance.CheckEnd();
        }

        private void Back(GameObject btn)
        {
            MMUIManager.Instance.OpenWindow("CastleWindow");
        }

        private void CheckTotem(GameObject btn)
        {
            MMUIManager.Instance.OpenWindow("AdvCheckTotemPopup");
        }

        private void DragonWish(GameObject btn)
        {
            // Uses the same seven-ball threshold as RefreshDragonBalls and RefreshThrowInfo.
            if (AdventureManager.Instance.DragonBallNum >= 7)
            {
                MMUIManager.Instance.OpenWindow("DragonWishPopup");
            }
            else
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_482") });
            }
        }

        private void OpenRulePage(GameObject btn)
        {
            // Only opens the rule page; nothing in this class closes it.
            this._rulePage.SetActive(true);
        }

        /// <summary>
        /// A normal result shows its reward only when one is cached. A special result handles the
        /// first cached event, so CachedEventList must be non-empty or the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void HandleCheckSingle()
        {
            ThrowResult cachedSingleResult = AdventureManager.Instance.CachedSingleResult;
            if (!cachedSingleResult.IsSpecial)
            {
                if (cachedSingleResult.CachedReward != null)
                {
                    RewardHelper.ShowCommonRewardPopup(new CommonRewardData[] { cachedSingleResult.CachedReward });
                }
            }
            else
            {
                this.HandleSingleCachedEvent(AdventureManager.Instance.CachedEventList[0]);
            }
        }

        /// <summary>
        /// With pending events, yesAction runs only through the popup's "action_yes" callback;
        /// without them, it runs at once. A null yesAction does nothing on either path.
        /// </summary>
        private void CheckCachedEvents(Action yesAction)
        {
            if (AdventureManager.Instance.CachedEventList.Count > 0)
            {
                Action action = new Action(delegate {
                    if (yesAction != null)
                    {
                        yesAction();
                    }
                });
                MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(new object[] { "content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_483"), "action_yes", action }));
            }
            else if (yesAction != null)
            {
                yesAction();
            }
        }

        private void SetHeroAnimation(SkeletonAnimation ani, string aniName)
        {
            ani.Reset();
            // Uses track 0 with loop set to true, so idle and walk repeat until another call
            // replaces them.
            ani.state.SetAnimation(0, aniName, true);
        }

        /// <summary>
        /// Needs a child named "ball" plus ballId under _leftBallParent, because its UIWidget
        /// becomes the render target of the effect. A fresh pair of effects is cloned on every
        /// call.
        /// </summary>
        private void PlayGetBallEffect(int ballId)
        {
            Transform parent = this._leftBallParent.FindChild("ball" + ballId);
            Transform ballEffect = UnityEngine.Object.Instantiate<Transform>(this._leftBallEffect);
            ballEffect.SetParent(parent);
            ballEffect.localPosition = Vector3.zero;
            ballEffect.localScale = Vector3.one;
            ballEffect.GetComponentInChildren<RenderQueueModifier>().m_target = parent.GetComponent<UIWidget>();
            Transform rightBallEffect = UnityEngine.Object.Instantiate<Transform>(this._singleEffect);
            rightBallEffect.SetParent(this._rightDragonBall);
            rightBallEffect.localPosition = Vector3.zero;
            rightBallEffect.localScale = Vector3.one;
            rightBallEffect.GetComponentInChildren<RenderQueueModifier>().m_target = this._rightDragonBall.GetComponent<UIWidget>();
        }

        /// <summary>
        /// Runs a two-second countdown. The tween restarts and the mask is shown; with one second
        /// left, RefreshUI swaps in the new map under the mask; at zero the mask is hidden.
        /// </summary>
        private void PlayChangeMapAnimation()
        {
            this._changeMask.GetComponent<TweenAlpha>().ResetToBeginning();
            this._changeMask.SetActive(true);
            TimeCounter counter = TimeCounter.NewCounter(CounterTypeEnum.Down);
            counter.ClearEventList();
            counter.SetValue(2f);
            counter.AddCounterEvent(1f, delegate {
                this.RefreshUI();
            }, false);
            counter.AddCounterEvent(0f, delegate {
                this._changeMask.SetActive(false);
            }, true);
            counter.Start();
        }

        private void OpenBuyTimePage()
        {
            Action action;
            // Read once when the page opens, while RecoverTimeToday is read again on each use. For
            // example, ThrowTimes 5 and 2 recoveries today show 3 left.
            int total = (int) PrivilegeManager.Instance.Privilege.ThrowTimes;
            Hashtable hashtable = new Hashtable();
            hashtable.Add("Title", LocalizationHelper.FormatString("LOCAL_TEXT_CS_484"));
            hashtable.Add("Content", LocalizationHelper.FormatString("LOCAL_TEXT_CS_485"));
            hashtable.Add("ContentTips", LocalizationHelper.FormatString("LOCAL_TEXT_CS_486", new object[] { (total - AdventureManager.Instance.RecoverTimeToday).ToString() }));
            hashtable.Add("Price", AdventureManager.Instance.NextRecoverCost);
            // When item 0x36 is held, the popup shows it and the purchase calls UseRecoverItem
            // directly, with no diamond or count check here.
            if (ItemManager.Instance.GetItemNumById(0x36) > 0)
            {
                hashtable.Add("Item", ItemManager.Instance.GetItemInfoByID(0x36));
                action = new Action(AdventureManager.Instance.UseRecoverItem);
            }
            else
            {
                // Checks diamonds first, then the remaining recoveries, and calls RecoverThrowTime
                // only when both pass.
                action = delegate {
                    if (User.Me.CurHero.Diamond < AdventureManager.Instance.NextRecoverCost)
                    {
                        MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_437") });
                    }
                    else if ((total - AdventureManager.Instance.RecoverTimeToday) <= 0)
                    {
                        MessageHelper.ShowTimesUsedUpMessage(PurchaseTimesType.Adventure);
                    }
                    else
                    {
                        AdventureManager.Instance.RecoverThrowTime();
                    }
                };
            }
            hashtable.Add("PurchaseCallBack", action);
            MMUIManager.Instance.OpenWindow("NormalPurchasePopup", hashtable);
        }

        /// <summary>
        /// Records which throw kind is walking, so JumpWalking and the walk-down handling know
        /// which result display to use.
        /// </summary>
        private enum MovingStatus
        {
            SingleMoving,
            TenMoving
        }
    }
}
