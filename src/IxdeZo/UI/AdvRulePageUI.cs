/*
 * A rule page that hides itself when its close or confirm button is clicked and replays the
 * position tween of its bg child each time it is enabled.
 */
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
	public class AdvRulePageUI : MonoBehaviour
	{
		private GameObject _btn_close;
		private GameObject _btn_confirm;

		void Awake()
		{
			_btn_close = this.gameObject.FindDeepChild("btn_close").gameObject;
			_btn_confirm = this.gameObject.FindDeepChild("btn_confirm").gameObject;
			
			UIEventListener.Get(_btn_close).onClick = Close;
			UIEventListener.Get(_btn_confirm).onClick = Close;
		}

		private void Close(GameObject btn)
		{
			this.gameObject.SetActive(false);
		}

		private void OnEnable()
		{
			// Rewinding before playing makes the tween start from its beginning on every showing.
			transform.Find("bg").GetComponent<TweenPosition>().ResetToBeginning();
			transform.Find("bg").GetComponent<TweenPosition>().PlayForward();
		}
	}
}
