/*
 * Switches between three dice displays under one object: a single throw, a ten-dice throw and a
 * special die. Each public call shows one display and hides the other two, so only one is ever
 * visible after a call.
 */
using System;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp(GenFlag.No)]
    public class DiceAniController : MonoBehaviour
    {
        private SingleDiceAni _singleDiceAni;
        private TenDiceAni _tenDiceAni;
        private SpecialDiceUI _specialDice;

        private void Awake()
        {
            LoadContent();
        }

        /// <summary>
        /// Runs in Awake and finds the children named Single, Ten and Special. The Perform and Show
        /// calls use these references, so they cannot run before this object has awoken.
        /// </summary>
        private void LoadContent()
        {
            _singleDiceAni = MMUIHelper.FindDeepChild<SingleDiceAni>(this.gameObject, "Single");
            _tenDiceAni = MMUIHelper.FindDeepChild<TenDiceAni>(this.gameObject, "Ten");
            _specialDice = MMUIHelper.FindDeepChild<SpecialDiceUI>(this.gameObject, "Special");
        }

        public void PerformSingleAni(int result, Action onFinish)
        {
            _specialDice.Hide();
            _tenDiceAni.Hide();
            _singleDiceAni.Throw(result, onFinish);
        }

        public void PerformTenAni(int[] results, Action onFinish)
        {
            _specialDice.Hide();
            _singleDiceAni.Hide();
            _tenDiceAni.Throw(results, onFinish);
        }

        public void ShowSpecialDice()
        {
            _specialDice.Show();
            _singleDiceAni.Hide();
            _tenDiceAni.Hide();
        }
    }
}
