/*
 * Runs the adventure fight popup. The player's hero and a random opponent are built once in
 * OnInitialize, and each opening resets both health bars and stores the event passed as
 * CachedEvent. A normal or paid auto-win button rolls a fight result, starts both bars draining,
 * works out the reward and finishes the event at once. The bars end the fight by casting
 * StopFight, which this window hears on the Adventure channel to close itself, show the reward and
 * ask for the next event. While a fight runs, _isFighting blocks new fights and closing.
 */
using System.Collections;
using System;
using IxdeZo.Data;
using FensaVel.UI;
using XLua;
using UnityEngine;
using Random = UnityEngine.Random;

namespace IxdeZo.UI
{
	[Hotfix]
	[LuaCallCSharp]
	public class AdvFightPopupUI : MMUIBaseWindow
	{
		private AdvFightModel _fightModel_me;
		private AdvFightModel _fightModel_op;
		
		private GameObject _btn_fight;
		private GameObject _btn_fight_win;
		private GameObject _btn_close;
		
		private UILabel _autoWinPrice;

		[SerializeField]
		private SkeletonAnimation[] _heros;
		
		private SkeletonAnimation _me;
		private SkeletonAnimation _op;

		private FightResult _fightResult;
		private CommonRewardData _cachedReward;
		private CachedAdvEvent _cachedEvent;
		
		private bool _isFighting = false;
		
		public override void LoadContent()
		{
			base.LoadContent();
			_fightModel_me = this.gameObject.FindDeepChild<AdvFightModel>("me");
			_fightModel_op = this.gameObject.FindDeepChild<AdvFightModel>("opponent");
			_btn_fight = this.gameObject.FindDeepChild("btn_fight").gameObject;
			_btn_fight_win = this.gameObject.FindDeepChild("btn_autoWin").gameObject;
			_btn_close = this.gameObject.FindDeepChild("btn_close").gameObject;
			
			_autoWinPrice = _btn_fight_win.FindDeepChild<UILabel>("valueLabel");
		}

		public override void OnInitialize()
		{
			base.OnInitialize();
			
			UIEventListener.Get(_btn_fight).onClick = NormalFight;
			UIEventListener.Get(_btn_fight_win).onClick = AutoWinFight;
			UIEventListener.Get(_btn_close).onClick = Close;

			_autoWinPrice.text = MonoSingleton<UniData>.Instance.AdvAutuWinPrice.ToString();
			
			CreateMe();
			CreateRandomOp();
		}

		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			
			ResetToBegining();
			// The as-cast leaves the event null when the hash has no CachedEvent entry or holds
			// another type.
			_cachedEvent = hash["CachedEvent"] as CachedAdvEvent;
		}

		public override void InitEventListener()
		{
			Singleton<MessageManager>.Instance.AddListener(DataEventHandler, "Adventure");
		}

		private void DataEventHandler(string key, Hashtable hash)
		{
			// The first StopFight from either bar halts both, so whichever bar empties first
			// decides when the fight ends.
			if (key == "StopFight")
			{
				_isFighting = false;
				_fightModel_me.StopFighting();
				_fightModel_op.StopFighting();
				Singleton<MMUIManager>.Instance.CloseWindow("AdvFightPopup");

				// Shows the reward Fight worked out when the fight began.
				RewardHelper.ShowCommonRewardPopup(new CommonRewardData[] {_cachedReward});

				if (Singleton<AdventureManager>.Instance.CachedEventList.Count > 0)
				{
					//打完了第一个战斗以后再重新显示Icon，保持界面干净
					Singleton<MessageManager>.Instance.CastEvent("Adventure", "NextEvent");
				}

				SetHeroAnimation(_me, "idle");
				SetHeroAnimation(_op, "idle");
			}
		}


		private void ResetToBegining()
		{
			_fightModel_me.SetModelData(User.Me.CurHero.UserHeroName, User.Me.CurHero.TotalPower.ToString());
			_fightModel_op.SetModelData("LOCAL_TEXT_CS_487".FormatString(), "??????");
			
			_fightModel_me.ResetBloodHud();
			_fightModel_op.ResetBloodHud();
		}

		private void NormalFight(GameObject btn)
		{
			if (_isFighting)
			{
				MessageHelper.ShowShortMessage("LOCAL_TEXT_CS_488".FormatString());
				return;
			}

			_fightResult = Singleton<AdvEventManager>.Instance.GetRandomFightResult((int) User.Me.CurHero.TotalPower);
			Fight();
		}

		private void AutoWinFight(GameObject btn)
		{
			if (_isFighting)
			{
				MessageHelper.ShowShortMessage("LOCAL_TEXT_CS_488".FormatString());
				return;
			}

			// Diamonds are checked and deducted before the result is rolled; GetRandomFightResult
			// gets true as its second argument here, unlike in NormalFight.
			if ((int) User.Me.CurHero.Diamond < MonoSingleton<UniData>.Instance.AdvAutuWinPrice)
			{
				MessageHelper.ShowShortMessage("LOCAL_TEXT_CS_437".FormatString());
				return;
			}

			User.Me.CurHero.Diamond -= MonoSingleton<UniData>.Instance.AdvAutuWinPrice;
				
			_fightResult = Singleton<AdvEventManager>.Instance.GetRandomFightResult((int) User.Me.CurHero.TotalPower, true);
			Fight();
		}

		private void Fight()
		{
			SetHeroAnimation(_me, "attack");
			SetHeroAnimation(_op, "attack");

			_fightModel_me.SetModelData(User.Me.CurHero.UserHeroName, User.Me.CurHero.TotalPower.ToString());
			_fightModel_op.SetModelData("LOCAL_TEXT_CS_487".FormatString(), _fightResult.OpFightPower.ToString());
			
			// The player's bar always drains at rate 1, taking 2 seconds, while the opponent's
			// uses OpLoseRate; an OpLoseRate of 2 empties the opponent's bar in 1 second, so it
			// ends the fight first.
			_fightModel_me.StartFight(1f);
			_fightModel_op.StartFight(_fightResult.OpLoseRate);
			
			_isFighting = true;
			// The reward is cached and the event finished right away, so the outcome is settled
			// before the bars finish draining.
			_cachedReward = Singleton<AdventureManager>.Instance.CheckFightReward(_fightResult);
			Singleton<AdventureManager>.Instance.FinishEvent(_cachedEvent);
		}

		private void Close(GameObject btn)
		{
			if (_isFighting)
			{
				MessageHelper.ShowShortMessage("LOCAL_TEXT_CS_489".FormatString());
				return;
			}
			
			Singleton<MMUIManager>.Instance.CloseWindow("AdvFightPopup");
			Singleton<MessageManager>.Instance.CastEvent("Adventure", "RefreshCachedEvents");
		}
		
		private void CreateMe()
		{
			// Hero IDs start at 1 while the prefab array starts at 0, so ID 1 picks _heros[0].
			int id = User.Me.CurHero.ID - 1;
			_me = Instantiate(_heros[id]);
			_me.GetComponent<SpineRenderModifier>().TargetPanel = this.Panel;
			_me.transform.SetParent(_fightModel_me.transform);
			_me.transform.localPosition = new Vector3(-170f, -185f, 0f);
			_me.transform.localScale = new Vector3(100f, 100f, 100f);
			SetHeroAnimation(_me, "idle");
		}

		private void CreateRandomOp()
		{
			// The integer overload excludes the upper bound, so the opponent is one of the first
			// four prefabs, index 0 to 3.
			int random = UnityEngine.Random.Range(0, 4);
			_op = Instantiate(_heros[random]);
			_op.GetComponent<SpineRenderModifier>().TargetPanel = this.Panel;
			_op.transform.SetParent(_fightModel_op.transform);
			_op.transform.localPosition = new Vector3(179f, -185f, 0);
			// Turned 180 degrees about Y so the opponent faces the player's hero.
			_op.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
			_op.transform.localScale = new Vector3(100f, 100f, 100f);
			SetHeroAnimation(_op, "idle");
		}

		private void SetHeroAnimation(SkeletonAnimation ani, string aniName)
		{
			// Resets the skeleton before the named animation is set to loop on track 0.
			ani.Reset();
			ani.state.SetAnimation(0, aniName, true);
		}
	}
}
