/*
 * Scrolls the adventure track by moving two 20-grid strips that leapfrog each other.
 * RefreshLocation snaps the current strip so the player's grid sits at the anchor x and loads the
 * next group onto the other strip. Move tweens the current strip left by one grid length per step,
 * OnMoveUpdate keeps the other strip attached and reports progress, and CheckEdge swaps the strips
 * once the next one reaches the anchor. The array overload chains tweens, starting each one from
 * the previous one's completion.
 */
using System;
using DG.Tweening;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp, XLua.Hotfix(HotfixFlag.Stateless)]
    public class StepGridController : MonoBehaviour
    {
        /// <summary>
        /// Equals 20 grids times GridLength, which the /20 and %20 split in RefreshLocation and the
        /// slot layout in StepMaps depend on.
        /// </summary>
        public static int StepMapWidth = 2000;

        public static int GridLength = 100;

        private Transform _curStepMap;

        private Transform _nextStepMap;

        private int _swapValue;

        private int _curIndex;

        private int[] _gridRoute;

        private int _routeIndex;

        private float _startX;

        /// <summary>
        /// Holds the result of the move in progress; OnMoveUpdate reads its GridId and DiceNum to
        /// work out the grid reached so far.
        /// </summary>
        private ThrowResult _cachedTR;

        private Tween _cachedTween;

        private void Awake()
        {
            this.LoadContent();
            this._swapValue = (int)UIAdjust.GetAdjustValue(-360f, -480f);
        }

        private void LoadContent()
        {
            this._curStepMap = MMUIHelper.FindDeepChild(this.gameObject, "stepMap1");
            this._nextStepMap = MMUIHelper.FindDeepChild(this.gameObject, "stepMap2");
        }

        public void RefreshLocation()
        {
            if (this._cachedTween != null)
            {
                // Kill(false) stops an unfinished tween without completing it, so its OnComplete
                // event and edge check do not fire after the strips are repositioned here.
                this._cachedTween.Kill(false);
            }
            // Grid ids are 1-based: CurGridId 45 gives group 2 and offset 4, placing the strip at
            // the anchor minus 400 so that grid 45 sits on the anchor.
            this._curIndex = ((int)Singleton<AdventureManager>.Instance.CurGridId - 1) / 20;
            int gridOffset = ((int)Singleton<AdventureManager>.Instance.CurGridId - 1) % 20;
            this._curStepMap.localPosition = new Vector3((float)(this._swapValue - gridOffset * StepGridController.GridLength), 0f, 0f);
            this._curStepMap.GetComponent<StepMaps>().RefreshGrids(this._curIndex);
            this._nextStepMap.localPosition = new Vector3(this._curStepMap.localPosition.x + (float)StepGridController.StepMapWidth, 0f, 0f);
            this._nextStepMap.GetComponent<StepMaps>().RefreshGrids(this._curIndex + 1);
        }

        public void Move(int gridNum)
        {
            this._cachedTR = Singleton<AdventureManager>.Instance.CachedSingleResult;
            this._startX = this._curStepMap.localPosition.x;
            // Duration is 0.5 s per grid with linear easing; for example, 3 grids moves the strip
            // 300 units left over 1.5 s, so progress in OnMoveUpdate advances at an even rate.
            this._cachedTween = this._curStepMap.DOLocalMoveX(this._curStepMap.localPosition.x - (float)gridNum * (float)StepGridController.GridLength, 0.5f * (float)gridNum, false).OnUpdate(new TweenCallback(this.OnMoveUpdate)).OnComplete(delegate
            {
                Singleton<MessageManager>.Instance.CastEvent("Adventure", "SingleWalkDown", null);
                this.CheckEdge();
            }).SetEase(Ease.Linear);
        }

        public void Move(int[] gridNumGroup)
        {
            this._gridRoute = gridNumGroup;
            this._routeIndex = 0;
            this.GroupMoving();
        }

        private void GroupMoving()
        {
            if (this._routeIndex < this._gridRoute.Length)
            {
                this._cachedTR = Singleton<AdventureManager>.Instance.CachedTenResultList[this._routeIndex];
                this._startX = this._curStepMap.localPosition.x;
                this._cachedTween = this._curStepMap.DOLocalMoveX(this._curStepMap.localPosition.x - (float)this._gridRoute[this._routeIndex] * (float)StepGridController.GridLength, 0.5f * (float)this._gridRoute[this._routeIndex], false).OnUpdate(new TweenCallback(this.OnMoveUpdate)).OnComplete(delegate
                {
                    // Reports the step just finished, because the index is incremented only
                    // afterwards.
                    Singleton<MessageManager>.Instance.CastEvent("Adventure", "CheckTen", MMUIHelper.Hash(new object[]
                    {
                        "Index",
                        this._routeIndex
                    }));
                    this._routeIndex++;
                    this.CheckEdge();
                    this.GroupMoving();
                }).SetEase(Ease.Linear);
            }
            else
            {
                Singleton<MessageManager>.Instance.CastEvent("Adventure", "TenThrowWalkDown", null);
            }
        }

        private void OnMoveUpdate()
        {
            // The truncating cast counts only whole grids: startX -360 with current x -610 gives
            // 2. With GridId 47 and DiceNum 5 the move began at grid 42, so TempGrid is 44.
            int passedGrids = (int)((this._startX - this._curStepMap.localPosition.x) / (float)StepGridController.GridLength);
            int tempGrid = this._cachedTR.GridId - this._cachedTR.DiceNum + passedGrids;
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "RefreshTempProgress", MMUIHelper.Hash(new object[]
            {
                "TempGrid",
                tempGrid
            }));
            // Only the current strip is tweened, so the next strip is re-pinned one strip width to
            // its right on every frame.
            this._nextStepMap.localPosition = new Vector3(this._curStepMap.localPosition.x + (float)StepGridController.StepMapWidth, 0f, 0f);
        }

        private void CheckEdge()
        {
            if (this._nextStepMap.localPosition.x <= (float)this._swapValue)
            {
                // The strips trade roles, and the old current strip is moved to the right of the
                // new one and refilled with the group after it.
                Transform curStepMap = this._curStepMap;
                this._curStepMap = this._nextStepMap;
                this._nextStepMap = curStepMap;
                this._curIndex++;
                this._nextStepMap.localPosition = new Vector3(this._curStepMap.localPosition.x + (float)StepGridController.StepMapWidth, 0f, 0f);
                this._nextStepMap.GetComponent<StepMaps>().RefreshGrids(this._curIndex + 1);
            }
        }
    }
}
