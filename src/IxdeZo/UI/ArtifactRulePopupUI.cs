/*
 * Rule popup for artifacts. Both the close button and the confirm button close the window named
 * ArtifactRulePopup, which ArtifactWindowUI opens from its rule button.
 */
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class ArtifactRulePopupUI : MMUIBaseWindow
	{
		GameObject btn_close;
		GameObject btn_confirm;

		public override void LoadContent ()
		{
			base.LoadContent ();

			btn_close = MMUIHelper.FindDeepChild (gameObject, "btn_close").gameObject;
			btn_confirm = MMUIHelper.FindDeepChild (gameObject, "btn_confirm").gameObject;
		}

		public override void OnInitialize ()
		{
			base.OnInitialize ();
			UIEventListener.Get (btn_close).onClick = ClosePage;
			UIEventListener.Get (btn_confirm).onClick = ClosePage;
		}

		void ClosePage (GameObject button)
		{
			MMUIManager.Instance.CloseWindow ("ArtifactRulePopup");
		}
	}
}
