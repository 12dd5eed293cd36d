/*
 * Shows a panel of six numbered dice buttons and a close button. Awake finds every button by child
 * name, then gives each dice button a closure with a fixed value from 1 to 6, which it passes to
 * the adventure manager's special throw. The close button only deactivates the panel. Show and
 * Hide just toggle the GameObject, so the listeners wired once in Awake stay in place for later
 * showings.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp, XLua.Hotfix(HotfixFlag.Stateless)]
    public class SpecialDiceUI : MonoBehaviour
    {
        private GameObject _btn_close;

        private GameObject _btn_dice1;

        private GameObject _btn_dice2;

        private GameObject _btn_dice3;

        private GameObject _btn_dice4;

        private GameObject _btn_dice5;

        private GameObject _btn_dice6;

        private void Awake()
        {
            // This must come before the listener setup, because the button fields passed to
            // UIEventListener.Get are unassigned until it runs.
            LoadContent();
            UIEventListener.Get(_btn_close).onClick = delegate
            {
                this.Hide();
            };
            UIEventListener.Get(_btn_dice1).onClick = delegate
            {
                this.SpecialThrow(1);
            };
            UIEventListener.Get(_btn_dice2).onClick = delegate
            {
                this.SpecialThrow(2);
            };
            UIEventListener.Get(_btn_dice3).onClick = delegate
            {
                this.SpecialThrow(3);
            };
            UIEventListener.Get(_btn_dice4).onClick = delegate
            {
                this.SpecialThrow(4);
            };
            UIEventListener.Get(_btn_dice5).onClick = delegate
            {
                this.SpecialThrow(5);
            };
            UIEventListener.Get(_btn_dice6).onClick = delegate
            {
                this.SpecialThrow(6);
            };
        }

        public void Show()
        {
            base.gameObject.SetActive(true);
        }

        public void Hide()
        {
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each lookup searches by child name anywhere under this object, so these strings must
        /// match the prefab hierarchy.
        /// </summary>
        private void LoadContent()
        {
            this._btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            this._btn_dice1 = MMUIHelper.FindDeepChild(this.gameObject, "dice1").gameObject;
            this._btn_dice2 = MMUIHelper.FindDeepChild(this.gameObject, "dice2").gameObject;
            this._btn_dice3 = MMUIHelper.FindDeepChild(this.gameObject, "dice3").gameObject;
            this._btn_dice4 = MMUIHelper.FindDeepChild(this.gameObject, "dice4").gameObject;
            this._btn_dice5 = MMUIHelper.FindDeepChild(this.gameObject, "dice5").gameObject;
            this._btn_dice6 = MMUIHelper.FindDeepChild(this.gameObject, "dice6").gameObject;
        }

        /// <summary>
        /// num arrives here only from the hardcoded closures in Awake; for example, the dice3
        /// button sends 3.
        /// </summary>
        private void SpecialThrow(int num)
        {
            Singleton<AdventureManager>.Instance.Server_SpecialThrow(num);
        }
    }
}
