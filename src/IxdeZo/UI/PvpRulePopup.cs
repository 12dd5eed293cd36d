/*
 * A static rules window whose only behaviour is a close button that closes the window registered
 * as "pvprulePopup".
 */
using UnityEngine;
using FensaVel;
using FensaVel.UI;

namespace IxdeZo.UI
{
	public class PvpRulePopup : MMUIBaseWindow 
	{
		
		private GameObject btn_close;

		public override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(btn_close).onClick = delegate(GameObject btn)
			{
				Singleton<MMUIManager>.Instance.CloseWindow("pvprulePopup");
			};
		}
		
		public override void LoadContent()
		{
			btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
		}
	}
}
