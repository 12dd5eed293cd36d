/*
 * Shows the result of one PvP fight. On open it reads an optional rank record and a win flag from
 * the hash, fills the rank label, picks the title sprite and plays the matching child sound. The
 * quit button closes the window by its registered name. LoadContent must run before OnInitialize
 * and OnWindowOpen, because both use the fields it looks up.
 */
using System.Collections;
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.UI;

namespace IxdeZo.Data
{
	public class PvpResultPopup : MMUIBaseWindow 
	{
		private UILabel label_currentRank;
		private GameObject btn_quit;
		private UISprite title;
		private Transform sound;
		private topRankData thisRankData;
		private bool isWin;
		
		public override void LoadContent()
		{
			label_currentRank = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_currentRank");
			btn_quit = MMUIHelper.FindDeepChild(this.gameObject, "btn_quit").gameObject;
			title = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "title");
			sound = MMUIHelper.FindDeepChild(this.gameObject, "sound");
		}
		public override void OnInitialize ()
		{
			base.OnInitialize ();
			UIEventListener.Get(btn_quit).onClick = ClosePage;
		}
		public override void OnWindowOpen (System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			if(hash.ContainsKey("topRankData"))
			{
				thisRankData = (topRankData)hash["topRankData"];
				label_currentRank.text = thisRankData.CurrentRank.ToString();
			}
			if(hash.ContainsKey("isWin"))
			{
				// The value goes through ToString and then bool.Parse, so either a bool or text
				// such as "true" or "False" works; any other text throws FormatException.
				isWin = bool.Parse(hash["isWin"].ToString());
				if(isWin == true)
				{
					title.spriteName = "5.5_biaoti_2";
					MMUIHelper.FindDeepChild<UnityEngine.AudioSource>(sound.gameObject, "winS").Play();
				}
				else
				{
					title.spriteName = "5.5_biaoti_3";
					MMUIHelper.FindDeepChild<UnityEngine.AudioSource>(sound.gameObject, "loseS").Play();
				}
			}
		}
		public void ClosePage(GameObject btn)
		{
			Singleton<MMUIManager>.Instance.CloseWindow("PvpResultPopup");
		}
	}
}
