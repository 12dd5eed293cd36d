/*
 * Shows a popup for one stage. When opened with a "StageInfo" entry, it stores that stage and
 * fills in the stage name, the boss portrait with name and level, and the genius fragment the boss
 * drops. OnInitialize wires click handlers to widgets that LoadContent finds, so LoadContent must
 * run first. Tapping the boss opens the boss challenge popup, and tapping a reward shows its tip.
 * The rush button either starts a quick clear or asks to buy more attempts; the close button closes
 * the popup.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
	public class StagePopupUI : MMUIBaseWindow
	{
		private UILabel label_stageName;
		private UISprite bossIcon;
		private GameObject metalIcon;
		private GameObject geniusIcon;
		private UILabel label_bossDetail;
		private GameObject btn_rush;
		
		/// <summary>
		/// The stage currently shown. The click handlers read it when they fire, so they always use
		/// the latest stage set by SetStageData.
		/// </summary>
		private StageInfo thisStageInfo;
		static UIEventListener.VoidDelegate cbn;
		public override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(btn_rush).onClick = Rush;
			UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = (GameObject go) => Singleton<MMUIManager>.Instance.CloseWindow("StagePopup");
			// Shows the tip for one fixed item reward, whatever stage is shown.
			UIEventListener.Get(metalIcon).onClick = (GameObject go) => {
				RewardHelper.ShowCommonRewardTips(RewardHelper.GetCommonReward(CommonRewardType.Item, 2, 1));
			};
			UIEventListener.Get(bossIcon.gameObject).onClick = (GameObject go) => {
				// The boss is looked up when the icon is tapped, by matching the current stage's
				// BossId.
				var monster = Singleton<MonsterManager>.Instance.MonsterList.Find((t => t.ID == thisStageInfo.BossId));
				Singleton<MMUIManager>.Instance.OpenWindow("ChallengeBossPopup", MMUIHelper.Hash("BossInfo", monster, "BOSSStage", thisStageInfo.ID));
			};
		}
		
		public override void OnDestroy()
		{
			base.OnDestroy();
		}
		
		public override void LoadContent()
		{			
			btn_rush = MMUIHelper.FindDeepChild(gameObject, "btn_rush").gameObject;		
			label_stageName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_stageName");
			bossIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "bossHead");
			metalIcon = MMUIHelper.FindDeepChild(gameObject, "metalIcon").gameObject;
			label_bossDetail = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_bossDetail");
			geniusIcon = MMUIHelper.FindDeepChild(gameObject, "geniusFragIcon").gameObject;
		}
		
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			transform.localPosition = new Vector3(0f, 0f, -50);
			// If the key is missing, the previously shown stage stays in place.
			if (hash.ContainsKey("StageInfo"))
			{
				SetStageData(hash["StageInfo"] as StageInfo);
			}
		}
		
		public override void OnWindowClose(Hashtable hash)
		{
			base.OnWindowClose(hash);
		}

		public void SetStageData(StageInfo sInfo){
			thisStageInfo = sInfo;
			RefreshUI();
		}

		void RefreshUI(){
			// Turned back on at every refresh, because an earlier stage may have hidden it.
			btn_rush.SetActive(true);
			bossIcon.spriteName = thisStageInfo.BossIconName;
			bossIcon.GetComponent<UIButton>().normalSprite = thisStageInfo.BossIconName;
			label_stageName.text = thisStageInfo.LocalName;

			MonsterInfo monsterInfo = Singleton<MonsterManager>.Instance.MonsterList.Find((MonsterInfo m) => {return m.ID == thisStageInfo.BossId;});
			label_bossDetail.text = MMUIHelper.BuildString( monsterInfo.ShowName , "  Lv" , thisStageInfo.MonLevel);
			geniusIcon.GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusIconSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(thisStageInfo.BossDropGeniusId));
			geniusIcon.GetComponent<UIButton>().normalSprite = GeniusUIUtil.GetGeniusIconSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(thisStageInfo.BossDropGeniusId));
			MMUIHelper.FindDeepChild<UISprite>(geniusIcon, "frame").spriteName = GeniusUIUtil.GetGeniusFrameSprite(Singleton<GeniusManager>.Instance.GetGeniusInfoById(thisStageInfo.BossDropGeniusId));
			// The handler is replaced at every refresh, so earlier handlers do not pile up on the
			// icon.
			UIEventListener.Get(geniusIcon).onClick = (GameObject go) => {
				RewardHelper.ShowCommonRewardTips(RewardHelper.GetCommonReward(CommonRewardType.GeniusFrag, thisStageInfo.BossDropGeniusId, 1));
			};

			// Rush stays only for stages with an ID below the hero's CurMaxStage. With CurMaxStage
			// 5, stage 4 keeps the button, and stages 5 and up hide it.
			if ((int)User.Me.CurHero.CurMaxStage <= thisStageInfo.ID)
				btn_rush.SetActive(false);
		}

		public void Rush(GameObject btn){
			// With zero or fewer attempts left, it opens the purchase flow instead of rushing.
			if ((int)Singleton<DailyDataManager>.Instance.LeftStageRushTime <= 0){
				Singleton<DailyDataManager>.Instance.PurchaseTimes(PurchaseTimesType.Stage);
				return;
			}
			Singleton<StageManager>.Instance.OnRush(thisStageInfo);
		}
	}
}
