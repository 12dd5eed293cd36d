/*
 * Drives one fighter's name label, power label and health bar, draining the bar each frame while a
 * fight runs and casting StopFight on the Adventure channel once it empties.
 */
using IxdeZo.Data;
using FensaVel.UI;
using XLua;

namespace IxdeZo.UI
{
	[Hotfix]
	[LuaCallCSharp]
	public class AdvFightModel : UnityEngine.MonoBehaviour
	{
		private UILabel _label_name;
		private UILabel _label_fightPower;
		private UISprite _bloodHud;
		
		private bool _isFighting = false;
		private float _loseRate;

		private void Awake()
		{
			LoadContent();
		}

		private void Update()
		{
			if (_isFighting)
			{
				// Drains loseRate times half a unit per second: a rate of 1 empties a full bar in
				// 2 seconds, a rate of 2 in 1 second.
				_bloodHud.fillAmount -= _loseRate * UnityEngine.Time.deltaTime * 0.5f;
				if (_bloodHud.fillAmount <= 0f)
				{
					_bloodHud.fillAmount = 0f;
					_isFighting = false;
					Singleton<MessageManager>.Instance.CastEvent("Adventure", "StopFight");
				}
			}
		}

		private void LoadContent()
		{
			_label_name = this.gameObject.FindDeepChild<UILabel>("name");
			_label_fightPower = this.gameObject.FindDeepChild<UILabel>("fightPower");
			_bloodHud = this.gameObject.FindDeepChild<UISprite>("hudFill");
		}
		
		public void SetModelData(string name, string power)
		{
			_label_name.text = name;
			_label_fightPower.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_56", power);
		}

		public void ResetBloodHud()
		{
			_bloodHud.fillAmount = 1f;    
		}

		/// <summary>
		/// Refills the bar first so every fight drains from full.
		/// </summary>
		public void StartFight(float loseRate)
		{
			_bloodHud.fillAmount = 1f;
			_isFighting = true;
			_loseRate = loseRate;
		}

		public void StopFighting()
		{
			_isFighting = false;
		}
	}
}
