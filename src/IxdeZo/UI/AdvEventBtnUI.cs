/*
 * Shows one cached adventure event as a button and, on click, opens the popup for that event's
 * grid type. SetEventInfo must run after Awake has found the child widgets; it stores the event
 * that OnClick and CheckEvent later read. A click charges diamonds first when the event needs
 * them, then routes by grid type and casts RefreshCachedEvents on the Adventure channel.
 */
using IxdeZo.Data;
using FensaVel.UI;
using XLua;

namespace IxdeZo.UI
{
	[Hotfix]
	[LuaCallCSharp]
	public class AdvEventBtnUI : UnityEngine.MonoBehaviour
	{
		private UILabel _label_title;
		private UISprite _icon;
		private UnityEngine.GameObject _price;
		private UILabel _label_price;
		
		
		private CachedAdvEvent _cachedAdvEvent;

		private void Awake()
		{
			LoadContent();
		}
		
		/// <summary>
		/// Finds children by name anywhere below this object, so renaming name, icon, priceIcon or
		/// value in the prefab breaks these lookups.
		/// </summary>
		private void LoadContent()
		{
			_label_title = this.gameObject.FindDeepChild<UILabel>("name");
			_icon = this.gameObject.FindDeepChild<UISprite>("icon");
			_price = this.gameObject.FindDeepChild("priceIcon").gameObject;
			_label_price = this.gameObject.FindDeepChild<UILabel>("value");
		}


		public void SetEventInfo(CachedAdvEvent eventInfo)
		{
			_cachedAdvEvent = eventInfo;
			// The icon name is a fixed prefix plus the grid type's integer value, so each grid
			// type needs a matching sprite.
			_icon.spriteName = "5.9_11_" + (int)_cachedAdvEvent.GridType;
			_price.SetActive(_cachedAdvEvent.NeedDiamond);
			_label_price.text = _cachedAdvEvent.Price.ToString();
			// All six totem types share one title; a grid type with no case here keeps whatever
			// title text was set before.
			switch (_cachedAdvEvent.GridType)
			{
				case AdvGridType.Totem_HP:
				case AdvGridType.Totem_Attack:
				case AdvGridType.Totem_Hit:
				case AdvGridType.Totem_Dodge:
				case AdvGridType.Totem_Critical:
				case AdvGridType.Totem_Tenacity:
					_label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_64");
					break;
				case AdvGridType.Businessman:
					_label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_65");
					break;
				case AdvGridType.Question:
					_label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_66");
					break;
				case AdvGridType.Fight:
					_label_title.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_67");
					break;
			}
		}


		private void OnClick()
		{
			if (_cachedAdvEvent != null)
			{
				// With too few diamonds only a message is shown; otherwise the purchase goes
				// through AdventureManager before the event popup opens.
				if (_cachedAdvEvent.NeedDiamond)
				{
					//需要消耗钻石
					if (User.Me.CurHero.Diamond < _cachedAdvEvent.Price)
					{
						MessageHelper.ShowShortMessage("LOCAL_TEXT_CS_437".FormatString());
					}
					else
					{
						Singleton<AdventureManager>.Instance.BuyMissEvent(_cachedAdvEvent);
						CheckEvent();
					}
				}
				else
				{
					CheckEvent();
				}
			}
		}

		private void CheckEvent()
		{
			//清除Ten地图的弹窗
			Singleton<MMUIManager>.Instance.CloseWindow("AdvTenRewardPopup");
			
			switch (_cachedAdvEvent.GridType)
			{
				case AdvGridType.Question:
					Singleton<MMUIManager>.Instance.OpenWindow("QuestionPopup", MMUIHelper.Hash(
						new object[] {"QuestionInfo", _cachedAdvEvent.CachedQuestionInfo, "CachedEvent", _cachedAdvEvent}));
					break;
				case AdvGridType.Fight:
					Singleton<MMUIManager>.Instance.OpenWindow("AdvFightPopup", MMUIHelper.Hash(
						new object[] {"CachedEvent", _cachedAdvEvent}));
					break;
				case AdvGridType.Businessman:
					//商人事件需要传入CachedEvent,用于开箱成功购买后刷新列表
					Singleton<MMUIManager>.Instance.OpenWindow("AdvBusinessPopup", MMUIHelper.Hash(
						new object[] {"CachedEvent", _cachedAdvEvent}));
					break;
				case AdvGridType.Totem_HP:
				case AdvGridType.Totem_Attack:
				case AdvGridType.Totem_Hit:
				case AdvGridType.Totem_Dodge:
				case AdvGridType.Totem_Critical:
				case AdvGridType.Totem_Tenacity:
				{
					// Totem events finish at once because the totem popup gets only the matching
					// TotemInfo; the other grid types pass the event on to their popup instead.
					TotemInfo totemInfo = User.Me.CurHero.MyTotemInfo.Find(t => t.GridType == _cachedAdvEvent.GridType);
						
					Singleton<MMUIManager>.Instance.OpenWindow("TotemPopup", MMUIHelper.Hash(new object[] {"TotemInfo", totemInfo}));
					Singleton<AdventureManager>.Instance.FinishEvent(_cachedAdvEvent);
					break;
				}
			}
			
			Singleton<MessageManager>.Instance.CastEvent("Adventure", "RefreshCachedEvents");
		}
	}
}
