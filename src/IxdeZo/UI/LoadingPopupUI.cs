/*
 * Drives a loading popup: a bar and a percentage label follow load progress events, and a hint
 * label cycles through localized tips. The window subscribes to LoadProgressEvent in OnInitialize
 * and unsubscribes in OnDestroy, so the singleton stops calling into a destroyed window.
 */
using System;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class LoadingPopupUI : MMUIBaseWindow
	{
		public LoadingPopupUI()
		{
			
		}
		
		public override void LoadContent()
		{
			this.curProgress = MMUIHelper.FindDeepChild<UITexture>(base.gameObject, "curProgress");
			this.loadingBarEffect = MMUIHelper.FindDeepChild(this.curProgress.gameObject, "UI_denglu");
			this.label_progress = MMUIHelper.FindDeepChild<UILabel>(this.curProgress.gameObject, "label_progress");
			this.label_hint = MMUIHelper.FindDeepChild<UILabel>(this.curProgress.gameObject, "label_hint");
		}
		
		public override void OnInitialize()
		{
			base.OnInitialize();
			Singleton<LoadProgressEvent>.Instance.OnLoadProgress += this.HandleOnLoadProgress;
			this.hintList = new string[]
			{
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_15"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_16"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_17"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_18"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_19"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_20"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_21"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_22"),
				LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_23")
			};
		}
		
		public override void OnDestroy()
		{
			base.OnDestroy();
			Singleton<LoadProgressEvent>.Instance.OnLoadProgress -= this.HandleOnLoadProgress;
		}
		
		private void HandleOnLoadProgress(float progress, string loadName)
		{
			// Maps raw progress into a bar fill from 0.1 to 0.95, so the bar never shows fully
			// empty or full. For example, progress 0.5 gives 0.1 + 0.425 = 0.525, and the effect
			// sits at -302 + 604 × 0.525 ≈ 15. The label shows the raw value, so it reads "50%"
			// there.
			float fillAmount = 0.1f + 0.85f * progress;
			this.curProgress.fillAmount = fillAmount;
			this.loadingBarEffect.localPosition = new Vector3(-302f + 604f * fillAmount, 6.5f, 0f);
			this.label_progress.text = string.Format("{0:0%}", progress);
		}
		
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			// Each opening resets the fill and bumps a persisted open counter in PlayerPrefs.
			this.curProgress.fillAmount = 0f;
			if (PlayerPrefs.HasKey("loginCount"))
			{
				int loginCount = PlayerPrefs.GetInt("loginCount");
				loginCount++;
				PlayerPrefs.SetInt("loginCount", loginCount);
			}
			else
			{
				PlayerPrefs.SetInt("loginCount", 1);
			}
			// The first two openings always show the first tip; from the third opening on, the
			// starting tip is random.
			if (PlayerPrefs.HasKey("loginCount") && PlayerPrefs.GetInt("loginCount") > 2)
			{
				this.SetRandomHint();
			}
			else
			{
				this.SetFirstHint();
			}
			// After that, a random tip replaces the current one every 4.5 seconds, and the same
			// tip can come up twice in a row.
			base.InvokeRepeating("SetRandomHint", 4.5f, 4.5f);
		}
		
		private void SetFirstHint()
		{
			this.label_hint.text = this.hintList[0];
		}
		
		private void SetRandomHint()
		{
			int hintIndex = UnityEngine.Random.Range(0, this.hintList.Length);
			this.label_hint.text = this.hintList[hintIndex];
		}
		
		private UITexture curProgress;
		
		private Transform loadingBarEffect;
		
		private UILabel label_progress;
		
		private UILabel label_hint;
		
		private string[] hintList;
	}
}
