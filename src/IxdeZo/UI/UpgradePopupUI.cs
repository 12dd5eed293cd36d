/*
 * Shown when the server confirms an upgrade (UpgradeManager, "UpgradeLevel"): the hero's class
 * name for its new upgrade level, and, below the top level, what the next upgrade brings (the
 * IntroPageUI page).
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class UpgradePopupUI : MMUIBaseWindow
    {
        public override void LoadContent()
        {
            base.LoadContent();
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = delegate { MMUIManager.Instance.CloseWindow("UpgradePopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            int upgradeLevel = (ObscuredInt)hash["UpgradeLevel"];
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_nickName").text = HeroUIUtil.GetHeroTypeDes(User.Me.CurHero.HeroType, upgradeLevel);
            GameObject introPage = MMUIHelper.FindDeepChild(gameObject, "introPage").gameObject;
            introPage.SetActive(!UpgradeManager.Instance.IsMax);
            if (!UpgradeManager.Instance.IsMax)
            {
                introPage.GetComponent<IntroPageUI>().RefreshUI();
            }
        }
    }
}
