/*
 * Popup for renaming the current hero at a diamond price. LoadContent finds the buttons, label and
 * input by name. OnInitialize wires the close and confirm buttons and subscribes to the Data
 * channel. Each window open, and each ChangeName event while the popup is shown, refreshes the
 * price and old-name text and clears the input. Confirming runs the entered name through a chain
 * of checks, each showing a short message and stopping on failure, before asking the account
 * manager for the change.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class ChangeNamePopup : MMUIBaseWindow
	{
		private GameObject btn_close;
		private GameObject btn_go;
		UILabel label_old = null;
		UIInput name_input = null;
		UILabel label_price = null;
		
		public ChangeNamePopup ()
		{
		}

		/// <summary>
		/// Subscribes EventHandler to the given channel; OnDestroy removes it only from "Data",
		/// which is the channel OnInitialize passes.
		/// </summary>
		public void Register(string type)
		{
			Singleton<MessageManager>.Instance.AddListener (EventHandler, type);
		}
		
		public void Obsolete()
		{

		}

		public  void EventHandler(string key, Hashtable hash)
		{
			// Refreshes only for ChangeName events and only while the popup is shown; other keys
			// are ignored.
			if (key == "ChangeName")
			{
				if (gameObject.activeSelf)
				{
					RefreshUI();
				}
			}
		}
		
		public override void OnInitialize ()
		{
			base.OnInitialize ();
			// Uses btn_close and btn_go, which LoadContent fills.
			UIEventListener.Get(btn_close).onClick = ClosePage;
			UIEventListener.Get( btn_go ).onClick = ChangeName;
			Register ("Data");
		}
		
		public  override void OnDestroy ()
		{
			Singleton<MessageManager>.Instance.RemoveListener (EventHandler, "Data");
		}
		
		public override void LoadContent ()
		{
			btn_close= (MMUIHelper.FindDeepChild (gameObject, "btn_close")).gameObject;
			btn_go = (MMUIHelper.FindDeepChild (gameObject, "btn_go")).gameObject;
			label_old = MMUIHelper.FindDeepChild<UILabel>(gameObject,"label_old");
			name_input = MMUIHelper.FindDeepChild<UIInput>(gameObject,"name_input");
			label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject,"label_price");
		}

		public override void OnWindowOpen(Hashtable hash ,FensaVel.UI.MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash , windowInfoData);
			RefreshUI();
		}

		public void RefreshUI()
		{
			label_price.text = Singleton<CommonData>.Instance.ChangeNamePrice.ToString();
			label_old.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_3" , User.Me.CurHero.UserHeroName);
			name_input.value = string.Empty; 
		}
		
		void ChangeName( GameObject btn )
		{
			// Checks run in this order: enough diamonds, the name serializes to JSON, the name is
			// not empty, it differs from the current name, it has no forbidden word, its printed
			// width is at most 168, and it has at most 12 characters.
			if ( User.Me.CurHero.Diamond < Singleton<CommonData>.Instance.ChangeNamePrice)
			{
				MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_437")});
				return;
			}
			try
			{
				string dataJson = JsonHelper.Serialize(name_input.value);
			}
			catch(System.Exception e)
			{
				MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_438")});
				return;
			}
			if(name_input.value == string.Empty)
			{
				MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_439")});
				return;
			}
			if(name_input.value == User.Me.CurHero.UserHeroName)
			{
				MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_440")});
				return;
			}
			if(Singleton<RandomNameManager>.Instance.IsNameContainForbiddenWord(name_input.value))
			{
				MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_441")});
				return;
			}
			else
			{
				// Loads the input label's font settings into NGUIText so that CalculatePrintedSize
				// below measures with that font.
				name_input.label.UpdateNGUIText();
				NGUIText.Update(true);
				// Line breaks are stripped before measuring, so they count toward neither the
				// width nor the 12-character limit.
				string newName = name_input.value.Replace("\r\n","").Replace("\n","");
				
				if(NGUIText.CalculatePrintedSize(newName).x > 168)
				{
					MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_442")});
					return;
				}
				
				if(newName.Length > 12)
				{
					MessageHelper.ShowShortMessage(new string[1]{LocalizationHelper.FormatString("LOCAL_TEXT_CS_442")});
					return;
				}
				
				string line_seperator = "\r\n";
				// Diamonds are checked again just before the request is made.
				if ( User.Me.CurHero.Diamond >= Singleton<CommonData>.Instance.ChangeNamePrice )
				{
					string name = newName.Replace(line_seperator , string.Empty);
					
					Singleton<AccountManager>.Instance.AskForChangeName(name);
				}
			}
		}
		
		void ClosePage( GameObject btn )
		{
			Singleton<MMUIManager>.Instance.CloseWindow ( gameObject.name );
		}
	}
}
