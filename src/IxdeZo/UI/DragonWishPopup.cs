/*
 * Popup with six wish buttons, each wired straight to a server request on AdvRewardManager, plus a
 * close button. LoadContent finds the buttons by child name, OnInitialize binds their clicks, and
 * closing goes through the window manager using the window's name.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp(GenFlag.No)]
    [Hotfix]
    public class DragonWishPopup : MMUIBaseWindow
    {
        private GameObject btn_close;
        private GameObject wish_gold;
        private GameObject wish_genius;
        private GameObject wish_diamond;
        private GameObject wish_pet;
        private GameObject wish_jewel;
        private GameObject wish_totem;

        /// <summary>
        /// Reads the fields that LoadContent fills, so LoadContent must run first. Each method
        /// group binds to the AdvRewardManager instance that exists when this runs. NGUI passes the
        /// clicked button's GameObject to the handler.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_close).onClick = ClosePage;
            UIEventListener.Get(wish_gold).onClick =
                Singleton<AdvRewardManager>.Instance.AskServerForWishGold;
            UIEventListener.Get(wish_genius).onClick =
                Singleton<AdvRewardManager>.Instance.AskServerForWishGenius;
            UIEventListener.Get(wish_diamond).onClick =
                Singleton<AdvRewardManager>.Instance.AskServerForWishDiamond;
            UIEventListener.Get(wish_pet).onClick =
                Singleton<AdvRewardManager>.Instance.AskServerForWishPet;
            UIEventListener.Get(wish_jewel).onClick =
                Singleton<AdvRewardManager>.Instance.AskServerForJewel;
            UIEventListener.Get(wish_totem).onClick =
                Singleton<AdvRewardManager>.Instance.AskServerForWishTotem;
        }

        /// <summary>
        /// The child names must match the prefab exactly. The popup keeps no state beyond these
        /// button references.
        /// </summary>
        public override void LoadContent()
        {
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            wish_gold = MMUIHelper.FindDeepChild(this.gameObject, "wish_gold").gameObject;
            wish_genius = MMUIHelper.FindDeepChild(this.gameObject, "wish_genius").gameObject;
            wish_diamond = MMUIHelper.FindDeepChild(this.gameObject, "wish_diamond").gameObject;
            wish_pet = MMUIHelper.FindDeepChild(this.gameObject, "wish_pet").gameObject;
            wish_jewel = MMUIHelper.FindDeepChild(this.gameObject, "wish_jewel").gameObject;
            wish_totem = MMUIHelper.FindDeepChild(this.gameObject, "wish_totem").gameObject;
        }

        public override void OnWindowOpen(
            Hashtable hash,
            MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
        }

        /// <summary>
        /// Closes by the name "DragonWishPopup", which must match the name this window has in
        /// MMUIManager.
        /// </summary>
        private void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("DragonWishPopup");
        }
    }
}
