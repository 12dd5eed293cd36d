/*
 * Marks a new best PvP rank. On open it hides the change line, reads the rank record, plays the
 * win sound and refreshes. RefreshUI shows the old best rank, animates the current rank from old
 * to new through ScrollNumber, shows the diamond reward, and schedules ShowChangeLabel one second
 * later to reveal the delta.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using IxdeZo.UI;

namespace IxdeZo.UI
{
	public class TopPvpRankPopup : MMUIBaseWindow 
	{
		//已竞技名次
		private UILabel label_topRank;
		//现在名次
		private UILabel label_currentRank;
		//名次改变
		private GameObject label_change;
		private UILabel label_changeRank;
		private UILabel label_rewardDiamond;
		private GameObject btn_quit;
		private Transform sound;
		
		private topRankData thisTopRankData;
		
		public override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(this.btn_quit).onClick = ClosePage;
		}
		
		public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			// The change line is hidden first so the delta only appears after the delayed call,
			// even when the window is reopened.
			this.label_change.gameObject.SetActive(false);
			if(hash.ContainsKey("topRankData"))
			{
				this.thisTopRankData = (IxdeZo.Data.topRankData)hash["topRankData"];
			}
			FensaVel.UI.MMUIHelper.FindDeepChild<UnityEngine.AudioSource>(this.sound.gameObject, "winS").Play();
			this.RefreshUI();
		}
		
		public override void LoadContent()
		{

			this.label_topRank = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_topRank");
			this.label_currentRank = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_currentRank");
			this.label_change = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "label_change").gameObject;
			this.label_changeRank = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.label_change, "label_changeRank");
			this.label_rewardDiamond = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_rewardDiamond");
			this.btn_quit = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_quit").gameObject;
			this.sound = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "sound");
		}
		
		public void ClosePage(GameObject btn)
		{
			Singleton<MMUIManager>.Instance.CloseWindow("TopPvpRankPopup");
		}
		
		public void ShowChangeLabel()
		{
			// The delta is followed by a closing bracket, so a delta of 12 gives "12 )".
			this.label_changeRank.text = thisTopRankData.RankDelta.ToString() + " )";
			this.label_change.gameObject.SetActive(true);
		}
		
		public void RefreshUI()
		{
			this.label_topRank.text = this.thisTopRankData.OldRank.ToString();
			this.label_currentRank.GetComponent<ScrollNumber>().ScrollTo((float)thisTopRankData.OldRank, (float)thisTopRankData.CurrentRank, 0.8f);
			this.label_rewardDiamond.text = this.thisTopRankData.RewardDiamond.ToString();
			// Invoke finds the method by name on this MonoBehaviour, so renaming ShowChangeLabel
			// means changing this string too.
			this.Invoke("ShowChangeLabel", 1f);
		}
	}
}
