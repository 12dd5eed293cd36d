/*
 * Popup offering three shortcuts and a close button. OnInitialize binds all three shortcuts to one
 * JumpPage handler, which tells them apart by GameObject name, opens the target window and then
 * closes this popup through MMUIManager using the name "StrengthenPopup". LoadContent must have
 * filled the button fields before OnInitialize reads them.
 */
using System.Collections;
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {
    public class StrengthenPopup : MMUIBaseWindow {

        private GameObject btn_close;
        private GameObject btn_petCultvate;
        private GameObject btn_strengthenHero;
        private GameObject btn_genius;

        public override void LoadContent() {
            btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            btn_petCultvate = MMUIHelper.FindDeepChild(this.gameObject, "btn_petCultvate").gameObject;
            btn_strengthenHero = MMUIHelper.FindDeepChild(this.gameObject, "btn_strengthenHero").gameObject;
            btn_genius = MMUIHelper.FindDeepChild(this.gameObject, "btn_genius").gameObject;
        }
        public override void OnInitialize() {
            base.OnInitialize();
            UIEventListener.Get(btn_petCultvate).onClick = JumpPage;
            UIEventListener.Get(btn_strengthenHero).onClick = JumpPage;
            UIEventListener.Get(btn_genius).onClick = JumpPage;
            UIEventListener.Get(btn_close).onClick = ClosePage;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData) {
            base.OnWindowOpen(hash, windowInfoData);
        }
        void ClosePage(GameObject btn ) {
            Singleton<MMUIManager>.Instance.CloseWindow("StrengthenPopup");
        }
        /// <summary>
        /// The compared strings must match the child names used in LoadContent; a button whose name
        /// matches none still closes the popup.
        /// </summary>
        void JumpPage(GameObject btn) {
            if(btn.name == "btn_petCultvate") {
                JumpHelper.JumpTo("PetCultivateWindow");
            }
            else if(btn.name == "btn_strengthenHero") {
                // This target is opened directly through MMUIManager, while the other two go
                // through JumpHelper.
                Singleton<MMUIManager>.Instance.OpenWindow("HeroDetailWindow");
            }
            else if(btn.name == "btn_genius") {
                JumpHelper.JumpTo("GeniusWindow");
            }
            // ClosePage ignores its argument, so btn_close is passed only to fit the handler
            // signature.
            ClosePage(btn_close); 
        }
    }
}
