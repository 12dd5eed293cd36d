/*
 * Plays a multi-dice throw animation and reports back after a fixed delay. Throw shows one dice
 * skeleton per result, hides the spare ones, and restarts a 2.5 second countdown. When the
 * countdown reaches zero, its event hides the object and invokes the stored callback.
 */
using System;
using IxdeZo.Data;
using FensaVel.Helper;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp, XLua.Hotfix(HotfixFlag.Stateless)]
    public class TenDiceAni : MonoBehaviour
    {
        [SerializeField]
        private SkeletonAnimation[] _diceAnimations;

        private TimeCounter _timeCounter;

        private Action _finishedAction;

        public void Throw(int[] results, Action onFinished)
        {
            // A new Throw replaces any pending callback, so only the latest caller is notified.
            this._finishedAction = onFinished;
            this.RefreshCounter();
            base.gameObject.SetActive(true);
            for (int i = 0; i < this._diceAnimations.Length; i++)
            {
                if (i < results.Length)
                {
                    this._diceAnimations[i].gameObject.SetActive(true);
                    this._diceAnimations[i].Reset();
                    // The animation name is built from the face value; for example, result 4 plays
                    // b_4.
                    this._diceAnimations[i].state.SetAnimation(0, "b_" + results[i], false);
                    // Advancing each die by a random 0.1–0.35 s keeps them from playing in
                    // lockstep.
                    this._diceAnimations[i].state.Update(UnityEngine.Random.Range(0.1f, 0.35f));
                }
                else
                {
                    this._diceAnimations[i].gameObject.SetActive(false);
                }
            }
        }

        public void Hide()
        {
            base.gameObject.SetActive(false);
        }

        private void RefreshCounter()
        {
            if (this._timeCounter == null)
            {
                this._timeCounter = TimeCounter.NewCounter(CounterTypeEnum.Down, null);
            }
            // Clearing first prevents OnFinished registrations from piling up on a counter that is
            // reused across throws.
            this._timeCounter.ClearEventList();
            this._timeCounter.SetValue(2.5f, false);
            this._timeCounter.AddCounterEvent(0f, new Action(this.OnFinished), false);
            this._timeCounter.Start(false);
        }

        private void OnFinished()
        {
            base.gameObject.SetActive(false);
            if (this._finishedAction != null)
            {
                this._finishedAction();
            }
        }
    }
}
