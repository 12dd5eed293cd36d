using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {
	/// <summary>
	/// The secret realm fight's window: three skill buttons and a quit button.
	/// </summary>
	public class TeamFightWindowUI : MMUIBaseWindow {
		#region UI层次
		BtnSkillUI btn_skill1;
		BtnSkillUI btn_skill2;
		BtnSkillUI btn_skill3;
		GameObject btn_quit;
		#endregion

		public override void LoadContent() {
			base.LoadContent();
			btn_skill1 = MMUIHelper.FindDeepChild<BtnSkillUI>(gameObject, "btn_skill1");
			btn_skill2 = MMUIHelper.FindDeepChild<BtnSkillUI>(gameObject, "btn_skill2");
			btn_skill3 = MMUIHelper.FindDeepChild<BtnSkillUI>(gameObject, "btn_skill3");
			btn_quit = MMUIHelper.FindDeepChild(gameObject, "btn_quit").gameObject;
		}

		public override void OnInitialize() {
			base.OnInitialize();
			UIEventListener.Get(btn_quit).onClick = go => IxdeZo.Stage.StageShell.Instance.QuitSecretFight();
		}

		/// <summary>
		/// The three buttons show the hero's slotted skills (an empty slot hides its button).
		/// </summary>
		public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData) {
			base.OnWindowOpen(hash, windowInfoData);
			BtnSkillUI[] buttons = { btn_skill1, btn_skill2, btn_skill3 };
			for (int i = 0; i < buttons.Length; i++) {
				SkillInfo skill;
				User.Me.CurHero.SkillSlotInfo.TryGetValue(i + 1, out skill);
				buttons[i].gameObject.SetActive(true);
				buttons[i].SetSkillInfo(skill);
			}
		}

	}
}
