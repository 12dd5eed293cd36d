/*
 * Shows a boss-failure tip that closes on confirm or by itself. OnWindowOpen resets and arms the
 * timer. Update then adds frame time while the window is active and closes it once more than six
 * seconds have passed.
 */
using System;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class BossFailTipsPopup: MMUIBaseWindow
	{

		GameObject btn_confirm;

		/// <summary>
		/// Kept out of Unity serialization, so the timer always starts from the reset in
		/// OnWindowOpen.
		/// </summary>
		[System.NonSerialized]
		float closeDelay = 0.0f;
		bool isShow = false;

		public override void LoadContent ()
		{
			btn_confirm = MMUIHelper.FindDeepChild (gameObject, "btn_confirm").gameObject;
		}

		public override void OnInitialize ()
		{
			base.OnInitialize ();
			UIEventListener.Get (btn_confirm).onClick = delegate {
				MMUIManager.Instance.CloseWindow ("BossFailTipsPopup");
			};
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (isShow && gameObject.activeSelf) {
				this.closeDelay += Time.deltaTime;
				if (this.closeDelay > 6.0f) {
					MMUIManager.Instance.CloseWindow ("BossFailTipsPopup");
				}
			}
		}

		public override void OnWindowOpen (Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen (hash, windowInfoData);
			this.closeDelay = 0.0f;
			this.isShow = true;
		}
	}
}
