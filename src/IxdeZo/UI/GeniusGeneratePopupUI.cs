/*
 * One genius of the book (opened with "GeniusInfo"): its icon, name and level, effect and
 * fragment bar (GeniusExpUI). Generating spends the fragments that the next level needs and
 * raises the hero's genius one level; it is refused (with the bar's text) while the fragments
 * are short, and for a genius the hero does not have or at its top level.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class GeniusGeneratePopupUI : MMUIBaseWindow
    {
        private GeniusInfo thisGeniusInfo;

        public override void LoadContent()
        {
            base.LoadContent();
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = delegate { MMUIManager.Instance.CloseWindow("GeniusGeneratePopup"); };
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_generate").gameObject).onClick = Generate;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            thisGeniusInfo = hash["GeniusInfo"] as GeniusInfo;
            RefreshUI();
        }

        private void RefreshUI()
        {
            MMUIHelper.FindDeepChild<UISprite>(gameObject, "genius").spriteName = GeniusUIUtil.GetGeniusIconSprite(thisGeniusInfo);
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_title").text = MMUIHelper.BuildString(thisGeniusInfo.LocalName, "  Lv", thisGeniusInfo.CurrentLevel);
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "des").text = thisGeniusInfo.LocalEffectDes;
            MMUIHelper.FindDeepChild<GeniusExpUI>(gameObject, "exp").SetGeniusInfo(thisGeniusInfo);
        }

        private void Generate(GameObject button)
        {
            if (!thisGeniusInfo.IsUnlocked || !thisGeniusInfo.IsLevelUpAvailable)
            {
                MessageHelper.ShowShortMessage(MMUIHelper.FindDeepChild<UILabel>(gameObject, "detail").text);
                return;
            }
            User.Me.CurHero.GeniusFragList[thisGeniusInfo.Id] -= thisGeniusInfo.unlockNextLevelHonour;
            thisGeniusInfo.CurLevel++;
            User.Me.CurHero.SaveGeniusData();
            RefreshUI();
        }
    }
}
