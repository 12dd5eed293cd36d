/*
 * Shows the auto-sell settings window, with one EquipSettingItemUI row per equipment quality from
 * White to Gold. Each time the window opens, RefreshUI binds every row to its EquipColor, so the
 * ticks reflect the current GameSetting values. The rows pass their own changes on click, so
 * confirm and close both just close the window.
 */
using Wellavia;
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class FightSettingPopupUI : MMUIBaseWindow
    {

        /*
 
            字段参数
 
        */
        private GameObject btn_close;
        private GameObject btn_confirm;
        private EquipSettingItemUI white;
        private EquipSettingItemUI green;
        private EquipSettingItemUI blue;
        private EquipSettingItemUI purple;
        private EquipSettingItemUI gold;


        /*
 
            公开函数
 
        */
        public override void LoadContent()
        {
            base.LoadContent();
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            btn_confirm = MMUIHelper.FindDeepChild(gameObject, "btn_confirm").gameObject;

            // Each named child must carry an EquipSettingItemUI; which color each row stands for
            // is set only in RefreshUI.
            white = MMUIHelper.FindDeepChild<EquipSettingItemUI>(gameObject,"white");
            green = MMUIHelper.FindDeepChild<EquipSettingItemUI>(gameObject,"green");
            blue = MMUIHelper.FindDeepChild<EquipSettingItemUI>(gameObject,"blue");
            purple = MMUIHelper.FindDeepChild<EquipSettingItemUI>(gameObject,"purple");
            gold = MMUIHelper.FindDeepChild<EquipSettingItemUI>(gameObject,"gold");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_close).onClick = ClosePage;
            // Confirm needs no save step, because each toggle has already been passed to
            // GameSetting.SetDropSetting.
            UIEventListener.Get(btn_confirm).onClick = ClosePage;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        /*
 
            私有函数
 
        */
        public void RefreshUI()
        {
            white.SetColor(EquipColor.White);
            green.SetColor(EquipColor.Green);
            blue.SetColor(EquipColor.Blue);
            purple.SetColor(EquipColor.Purple);
            gold.SetColor(EquipColor.Gold);
        }
        private void ClosePage(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("FightSettingPopup");
         }
    }
}
