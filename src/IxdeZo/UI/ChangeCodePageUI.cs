/*
 * Lets the player type a code and send it with the get button. Awake binds the button to Change,
 * and RefreshUI has nothing to redraw.
 */
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.UI;
using FensaVel.UI;
using XLua;

namespace IxdeZo.UI {
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	public class ChangeCodePageUI : BaseSecondPage {

		
		GameObject btn_get;
		UIInput input_changeCode;
		
		public void LoadContent() {
			btn_get = MMUIHelper.FindDeepChild(gameObject, "btn_get").gameObject;
			input_changeCode = MMUIHelper.FindDeepChild<UIInput>(gameObject, "input_changeCode");
			label_timecount = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_timecount");
		}

		void Awake () {
			LoadContent();
			UIEventListener.Get(btn_get).onClick = Change;
			
			ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_459");
		}
		
		void Start () {
		}
		
		void Update () {
		}
		
		public override void RefreshUI() {
		}

		/// <summary>
		/// Sends the typed text as it is to EDActivityManager, then clears the field right after
		/// sending.
		/// </summary>
		public void Change(GameObject btn) {
			Singleton<EDActivityManager>.Instance.SendChangeCode(input_changeCode.value);
			input_changeCode.value = string.Empty;
		}
	}
}
