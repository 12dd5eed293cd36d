/*
 * One selectable genius entry in an optional request list. It shows the genius icon, frame,
 * quality colour, level, name and fragment progress toward the next level. Awake caches the
 * children and wires the click, so InitItem must come after it. Clicking broadcasts the genius id
 * on the "Data" channel and shows the highlight background, which BGFade hides again.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.UI
{
    public class OptionalRequestGeniusItemUI : MonoBehaviour
    {
        private UISprite icon;
        private UISprite iconLine;
        private UILabel level;
        private UILabel progressLabel;
        private UISprite progress;
        private GameObject bg;
        private UILabel geniusName;

        /// <summary>
        /// The id sent with the click event; InitItem sets it last.
        /// </summary>
        public int curGeniusID;

        #region init
        void Awake()
        {
            LoadContent();

            UIEventListener.Get(gameObject).onClick = OnThisClicked;
        }

        void LoadContent()
        {
            icon = MMUIHelper.FindDeepChild(gameObject, "icon").GetComponent<UISprite>();
            iconLine = MMUIHelper.FindDeepChild(gameObject, "iconL").GetComponent<UISprite>();
            level = MMUIHelper.FindDeepChild(gameObject, "level").GetComponent<UILabel>();
            progressLabel = MMUIHelper.FindDeepChild(gameObject, "explabel").GetComponent<UILabel>();
            progress = MMUIHelper.FindDeepChild(gameObject, "fillbar").GetComponent<UISprite>();
            bg = MMUIHelper.FindDeepChild(gameObject, "bg").gameObject;
            geniusName = MMUIHelper.FindDeepChild(gameObject, "geniusName").GetComponent<UILabel>();
        }
        
        public void InitItem(int geniusID)
        {
            icon.spriteName = GeniusUIUtil.GetGeniusIconSprite(geniusID);
            iconLine.spriteName = GeniusUIUtil.GetGeniusFrameSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(geniusID));
            // Quality picks the level text colour; any quality other than blue, purple or orange
            // keeps the label's current colour.
            switch ((int)Singleton<GeniusManager>.Instance.GetGeniusInfoById(geniusID).QualityLevel)
            {
                default:
                break;
                case (int)GeniusQualityLevel.Blue:
                level.color = new Color32(26, 172, 255, 255);
                break;
                case (int)GeniusQualityLevel.Purple:
                level.color = new Color32(255, 40, 232, 255);
                break;
                case (int)GeniusQualityLevel.Orange:
                level.color = new Color32(255, 204, 28, 255);
                break;
            }
                
                // The level text comes from the current hero's genius with this id; with no match
                // the label keeps its earlier text.
                foreach (GeniusInfo info in User.Me.CurHero.GeniusList)
            {
                if (info.Id == geniusID)
                {
                    level.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_1", info.CurrentLevel.ToString()); 
                }
            }
            
            
            // Owned fragments are read from the hero's fragment collection by genius id.
            int currentHad = (int)User.Me.CurHero.GeniusFragList[geniusID];
            int needAmount = 0;
            // The target is the matching genius's unlockNextLevelHonour; with several matches the
            // last one wins.
            foreach(GeniusInfo info in User.Me.CurHero.GeniusList)
            {
                if(info.Id == geniusID)
                {
                    needAmount = (int)info.unlockNextLevelHonour;
                }
            }
            
            geniusName.text = Singleton<GeniusManager>.Instance.GetGeniusInfoById(geniusID).LocalName;
            // The cast to float keeps the fill fractional, so 3 owned of 10 needed gives 0.3 and
            // the text 3/10.
            progress.fillAmount = (float)currentHad/needAmount;
            progressLabel.text = currentHad.ToString() + "/" + needAmount.ToString();
            // The first sprite stays once fragments reach the target; it switches to the other
            // only while owned is below needed.
            progress.spriteName = "5.8_tiao_4_2";
            if (currentHad < needAmount)
            {
                progress.spriteName = "5.8_tiao_4_3";
            }
            // The highlight starts hidden and appears only after a click.
            bg.SetActive(false);
            curGeniusID = geniusID;
        }
        #endregion

        #region button
        public void OnThisClicked(GameObject btn)
        {
            // The event carries 1, the genius id and the chooseOneRequestGenius key; only this
            // item's background turns on here, and others are cleared through BGFade.
            Singleton<MessageManager>.Instance.CastEvent("Data", 1, curGeniusID, "chooseOneRequestGenius");
            bg.SetActive(true);
        }

        public void BGFade()
        {
            bg.SetActive(false);
        }
        #endregion

    }
}
