using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI {
	/// <summary>
	/// Holds references to three skill buttons and a quit button.
	/// </summary>
	public class TeamFightWindowUI : MMUIBaseWindow {
		#region UI层次
		BtnSkillUI btn_skill1;
		BtnSkillUI btn_skill2;
		BtnSkillUI btn_skill3;
		GameObject btn_quit;
		#endregion


	}
}
