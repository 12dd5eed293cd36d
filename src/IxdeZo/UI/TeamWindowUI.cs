/*
 * Runs the secret area selection window, showing area tiles over two pages: page 1 holds IDs up to
 * 9, and the other page holds IDs above 9. Each RefreshUI destroys the old tiles and instantiates
 * new ones from the secretAreaChooseItem prefab. It shows either the intro button or the reset
 * button, depending on whether a reset is available. The window listens on the Data message
 * channel and redraws on ResetSecret while active; OnInitialize registers the listener and
 * OnDestroy removes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {

	public class TeamWindowUI : MMUIBaseWindow {
		#region UI 层次

		Transform SecretItemList;
		GameObject btn_back;
		GameObject btn_Team;
		GameObject btn_intro;
		GameObject btn_reset;

		GameObject btn_right;
		GameObject btn_left;
		#endregion
		/// <summary>
		/// The current page, set to 1 each time the window opens.
		/// </summary>
		int PageId;
		#region 数据

		[SerializeField]
		GameObject[] SpineArray;
		public GameObject secretAreaChooseItem;

		#endregion

		public void Register(string type) {
			MessageManager.Instance.AddListener(EventHandler, type);
		}
		
		public void Obsolete() {
			
		}
		
		public void EventHandler(string key, System.Collections.Hashtable hash) {
			if (gameObject.activeSelf) {
				if (key == "ResetSecret") {
					RefreshUI();
				}
			}
		}
		
		public override void OnInitialize() {
			base.OnInitialize();
			UIEventListener.Get(btn_back).onClick = ClosePage;
			UIEventListener.Get(btn_reset).onClick = delegate(GameObject go) {
				SecretStageManager.Instance.ResetSecretData();
			};

			UIEventListener.Get(btn_Team).onClick = delegate(GameObject go) {
				MMUIManager.Instance.OpenWindow("TeamPlayerPopup");
			};

			// Left is clamped at 1. Right has no upper clamp, but RefreshUI treats every page
			// other than 1 as the second page and hides the right button there.
			UIEventListener.Get(btn_left).onClick = delegate(GameObject go) {
				PageId--;
				if (PageId < 1) PageId = 1;
				RefreshUI();
			};

			UIEventListener.Get(btn_right).onClick = delegate(GameObject go) {
				PageId++;
				if (PageId < 1) PageId = 1;
				RefreshUI();
			};

			Register("Data");

			UIEventListener.Get(btn_intro).onClick = OpenIntro;
		}
		
		public override void OnDestroy() {
			MessageManager.Instance.RemoveListener(EventHandler, "Data");
			base.OnDestroy();
		}
		
		public override void LoadContent() {
			SecretItemList = MMUIHelper.FindDeepChild(gameObject, "SecretItemList");
			btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
			btn_Team = MMUIHelper.FindDeepChild(gameObject, "btn_Team").gameObject;
			btn_intro = MMUIHelper.FindDeepChild(gameObject, "btn_intro").gameObject;
			btn_reset = MMUIHelper.FindDeepChild(gameObject, "btn_reset").gameObject;
			btn_right = MMUIHelper.FindDeepChild(gameObject, "btn_right").gameObject;
			btn_left = MMUIHelper.FindDeepChild(gameObject, "btn_left").gameObject;
		}
		
		
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData) {
			base.OnWindowOpen(hash, windowInfoData);
			PageId = 1;
			RefreshUI();
		}
		
		public void RefreshUI() {
			btn_intro.SetActive(!SecretStageManager.Instance.IsResetAvailable);
			btn_reset.SetActive(SecretStageManager.Instance.IsResetAvailable);
			// Old tiles are cleared first so that page changes and resets do not pile tiles up.
			MMUIHelper.DestroyAllChildren(SecretItemList);
			List<TeamSecretInfo> AllSecretInfo = new List<TeamSecretInfo>();
			if (PageId == 1) {
				AllSecretInfo = SecretStageManager.Instance.AllSecretInfoList.FindAll(t => t.ID <= 9);
				btn_left.SetActive(false);
				btn_right.SetActive(true);

			}
			else {
				btn_left.SetActive(true);
                btn_right.SetActive(false);

				AllSecretInfo = SecretStageManager.Instance.AllSecretInfoList.FindAll(t => t.ID > 9);
			}
			for (int i = 0; i < AllSecretInfo.Count; i++) {
				GameObject secretAreaItem = Object.Instantiate(secretAreaChooseItem) as GameObject;
				secretAreaItem.transform.parent = SecretItemList;
				secretAreaItem.transform.localScale = Vector3.one;
				// Tiles fill a three-column grid with cells 234 wide and 258 tall: index 4 sits in
				// column 1, row 1, at x 0, y -1. The parent is set first so these values are local
				// to SecretItemList.
				secretAreaItem.transform.localPosition = new Vector3(-234f + 234f * (i % 3), 257f - 258f * (i / 3), 0);

				secretAreaItem.GetComponent<SecretChooseItemUI>().SetThisInfo(AllSecretInfo[i]);
			}
		}

		public void ClosePage(GameObject btn) {
			// Leaving opens CastleWindow before this window closes.
			MMUIManager.Instance.OpenWindow("CastleWindow");
			MMUIManager.Instance.CloseWindow("TeamWindow");
		}

		public void OpenIntro(GameObject btn) {
			string msg = LocalizationHelper.FormatString("LOCAL_TEXT_CS_668");
			MessageHelper.ShowNormalText(msg, LocalizationHelper.FormatString("LOCAL_TEXT_CS_669"));
		}
	}
}
