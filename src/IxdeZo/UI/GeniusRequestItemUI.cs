/*
 * Fills one row of the guild list of talent-fragment requests and sends a fragment when its button
 * is pressed. Awake finds the child widgets and hooks the send button. InitItem then shows the
 * requester, the request's progress and the player's own fragment count for that talent, and keeps
 * the request in thisData. OnSendButtonClick reads thisData, so InitItem must have been called
 * before the button is pressed; it checks the request locally and only then asks GuildDataManager
 * to send.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.UI
{
    public class GeniusRequestItemUI : MonoBehaviour {	

	    // Use this for initialization
	    void Awake () {
		    LoadContent();
		    UIEventListener.Get(btn_sendGift).onClick = OnSendButtonClick;
	    }

	    private UILabel name;

        private UILabel ProgressLabel;

        private UILabel myFragLabel;

        private UILabel geniusNameLabel;

	    private GameObject btn_sendGift;

        private UISprite fillamount;

        private UISprite geniusIcon;

        private UISprite geniusLine;

	    void LoadContent()
	    {
            name = MMUIHelper.FindDeepChild(gameObject, "name").gameObject.GetComponent<UILabel>();
		    ProgressLabel = MMUIHelper.FindDeepChild(gameObject, "explabel").gameObject.GetComponent<UILabel>();
            myFragLabel = MMUIHelper.FindDeepChild(gameObject, "geniusCount").gameObject.GetComponent<UILabel>();
            btn_sendGift = MMUIHelper.FindDeepChild(gameObject, "btn_send").gameObject;
            geniusIcon = MMUIHelper.FindDeepChild(gameObject, "icon").gameObject.GetComponent<UISprite>();
            geniusLine = MMUIHelper.FindDeepChild(gameObject, "K").gameObject.GetComponent<UISprite>();
            fillamount = MMUIHelper.FindDeepChild(gameObject, "fillbar").gameObject.GetComponent<UISprite>();
            geniusNameLabel = MMUIHelper.FindDeepChild(gameObject, "geniusName").gameObject.GetComponent<UILabel>();
	    }

        public void InitItem(GeniusGiftRequestData data)
        {
            // The player's own fragment count for the requested talent, read from the hero's
            // fragment list by talent ID.
            int fragcount = (int)User.Me.CurHero.GeniusFragList[data.GeniusID];
            // Target shown after the player's count; it starts at 10 and is replaced by
            // unlockNextLevelHonour from the catalog entry, then from the hero's own entry, so the
            // hero's entry wins when both lists match.
            int geniususelevel = 10;
            foreach (var item in Singleton<GeniusManager>.Instance.AllGeniusList)
            {
                if (item.Id == data.GeniusID)
                {
                    geniususelevel = item.unlockNextLevelHonour;
                }
            }
            foreach (var item in User.Me.CurHero.GeniusList)
            {
                if (item.Id == data.GeniusID)
                {
                    geniususelevel = item.unlockNextLevelHonour;
                }
            }

            geniusNameLabel.text = Singleton<GeniusManager>.Instance.GetGeniusInfoById(data.GeniusID).LocalName;
            name.text = data.MemberName;

            ProgressLabel.text = data.CurNumber.ToString() + "/" + data.TotalNeedNumber.ToString();
            myFragLabel.text = fragcount.ToString()+"/"+geniususelevel.ToString();
            // A target of -1 is shown as MAX instead of a number.
            if (geniususelevel == -1 )
            {
                myFragLabel.text = fragcount.ToString() + "/MAX";
            }
            geniusIcon.spriteName = GeniusUIUtil.GetGeniusIconSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(data.GeniusID));
            geniusLine.spriteName = GeniusUIUtil.GetGeniusFrameSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(data.GeniusID));

	        // The button sprite is reset first so a row filled again with another request doesn't
	        // keep the other sprite from before.
	        btn_sendGift.GetComponent<UISprite>().spriteName = "kuang_button_4";
            btn_sendGift.GetComponent<UIButton>().normalSprite = "kuang_button_4";
            // Fraction of the request already met, e.g. 3 of 10 gives 0.3.
            fillamount.fillAmount = (float)data.CurNumber / (float)data.TotalNeedNumber;


            // The alternate sprite marks a request the player can't give to now: no gift time left
            // or the request already full.
            if (data.MyGiftTimeRemain == 0 ||data.CurNumber >= data.TotalNeedNumber)
            {
                btn_sendGift.GetComponent<UISprite>().spriteName = "kuang_button_4_1";
                btn_sendGift.GetComponent<UIButton>().normalSprite = "kuang_button_4_1";
            }
            thisData = data;
        }

	    void OnSendButtonClick(GameObject btn)
	    {
            // Checks run in this order and the first that fails shows its localized message and
            // stops: no gift time left, the request is the player's own (compared by hero name),
            // the request is already full, the player holds no fragment of this talent.
            if (thisData.MyGiftTimeRemain == 0)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_579"));
                return;
            }
            if (thisData.MemberName == User.Me.CurHero.UserHeroName)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_580"));
                return;
            }

            if (thisData.CurNumber >= thisData.TotalNeedNumber)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_581"));
                return;
            }

            if (((int)User.Me.CurHero.GeniusFragList[thisData.GeniusID]) < 1)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_582"));
                return;
            }

            // The amount sent is the talent's GiftNum, not a count chosen in this row.
            Singleton<GuildDataManager>.Instance.TrySendAGeniusFrag(thisData.RequestID, thisData.GeniusID, thisData.MemberUUID, Singleton<GeniusManager>.Instance.GetGeniusInfoById(thisData.GeniusID).GiftNum);

	    }

        public GeniusGiftRequestData thisData;
    }
}
