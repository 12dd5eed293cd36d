/*
 * Plays one Spine dice roll that shows a given face, hides itself after a fixed 1.7 second
 * countdown, then calls back once.
 */
using System;
using IxdeZo.Data;
using FensaVel.Helper;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp(GenFlag.No)]
    public class SingleDiceAni : MonoBehaviour
    {
        [SerializeField] private SkeletonAnimation _singleDice;
        private Action _finishedAction;
        private TimeCounter _timeCounter;

        public void Throw(int result, Action onFinished)
        {
            _finishedAction = onFinished;
            this.gameObject.SetActive(true);
            RefreshCounter();
            _singleDice.Reset();
            // The track-0 animation name is built from the result, so result 3 plays "a_3". The
            // skeleton needs an animation with that name.
            _singleDice.state.SetAnimation(0, "a_" + result, false);
        }

        private void RefreshCounter()
        {
            if (_timeCounter == null) _timeCounter = TimeCounter.NewCounter(CounterTypeEnum.Down);
            _timeCounter.ClearEventList();
            _timeCounter.SetValue(1.7f);
            _timeCounter.AddCounterEvent(0, OnFinished, false);
            _timeCounter.Start();
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// The callback may be null. The object is hidden before the callback runs.
        /// </summary>
        private void OnFinished()
        {
            this.gameObject.SetActive(false);
            if (_finishedAction != null) {
                _finishedAction();
            }
        }
    }
}
