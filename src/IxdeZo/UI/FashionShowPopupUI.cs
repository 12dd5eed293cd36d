/*
 * Shows one costume in a popup: the opener passes a FashionInfo under the "FashionInfo" key, and
 * opening the window stores it and redraws the icon, name, description, slot, match type and bonus
 * labels. Only the current hero's type gets a 3D preview. That preview wears the costume and is
 * handed to the DragModel so the player can rotate it. Preview models are built the first time
 * they are needed and kept in a per-type cache, so reopening the popup reuses them. LoadContent
 * must run before any refresh, because every widget reference is looked up there by child name.
 */
using IxdeZo.Data;
using IxdeZo.Fashion;
using Wellavia;
using FensaVel.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace IxdeZo.UI
{
	public class FashionShowPopupUI : MMUIBaseWindow
	{
		public FashionShowPopupUI()
		{
			
		}
		
		public override void LoadContent()
		{
			base.LoadContent();
			this.EquipDetailBg = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "EquipDetailBg");
			this.btn_close = MMUIHelper.FindDeepChild(base.gameObject, "btn_close").gameObject;
			this.btn_changeFashion = MMUIHelper.FindDeepChild(base.gameObject, "btn_changeFashion").gameObject;
			this.fashionIcon = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "fashionIcon");
			this.label_fashionDes = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_des");
			this.label_fashionPos = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_fPos");
			this.label_fashionName = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "fashionName");
			this.label_matchType = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_matchType");
			this.label_bonus = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_bonus");
			this.bonusList = MMUIHelper.FindDeepChild(base.gameObject, "bonusList");
			this.DragHeroModel = MMUIHelper.FindDeepChild<DragModel>(base.gameObject, "HeroModelBg");
			this.heroBg = MMUIHelper.FindDeepChild(base.gameObject, "heroBg");
		}
		
		public override void OnInitialize()
		{
			base.OnInitialize();
			// The close button only asks the UI manager to close this window by its registered
			// name, and cached preview models are left in place.
			UIEventListener.Get(this.btn_close).onClick = delegate(GameObject btn)
			{
				Singleton<MMUIManager>.Instance.CloseWindow("FashionShowPopup");
			};
		}
		
		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			// The "as" cast yields null when the entry is not a FashionInfo, and every refresh
			// step reads this stored value.
			FashionInfo fashion = hash["FashionInfo"] as FashionInfo;
			this.SetFashionInfo(fashion);
		}
		
		private void RefreshUI()
		{
			HeroInfo curHero = User.Me.CurHero;
			this.RefreshModels();
			this.fashionIcon.spriteName = EquipUIUtil.GetFashionSpriteName(this.thisFashionInfo);
			this.label_matchType.text = HeroUIUtil.GetMatchTypeDes(this.thisFashionInfo.MatchedType);
			this.label_fashionName.text = this.thisFashionInfo.LocalName;
			this.label_fashionDes.text = this.thisFashionInfo.LocalDes;
			this.label_fashionPos.text = EquipUIUtil.GetFashionPosString(this.thisFashionInfo);
			this.SetBonusLabel();
		}
		
		private void RefreshModels()
		{
			// Walks every HeroType value so that exactly one preview ends up active: the current
			// hero's type is shown and any cached model of another type is hidden, for example
			// after a hero switch.
			HeroType curType = User.Me.CurHero.HeroType;
			foreach (object enumValue in Enum.GetValues(typeof(HeroType)))
			{
				HeroType hType = (HeroType)enumValue;
				this.SelectModel(hType, curType == hType);
			}
		}
		
		private void SelectModel(HeroType h_type, bool isShow)
		{
			if (isShow)
			{
				if (this.model_heroes.ContainsKey(h_type))
				{
					this.model_heroes[h_type].SetActive(true);
				}
				else
				{
					// First time this type is shown: the model is built, parented under heroBg,
					// given a fixed scale, offset and a 180° turn about the vertical axis, and
					// then cached.
					GameObject heroModel = ModelShowHelper.CreateHeroShowModel(h_type);
					heroModel.transform.SetParent(this.heroBg);
					heroModel.transform.localScale = new Vector3(330f, 330f, 330f);
					heroModel.transform.localPosition = new Vector3(0f, -166f, -323f);
					heroModel.transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
					this.model_heroes.Add(h_type, heroModel);
				}
				// The drag rotator is pointed at whichever model is visible, and the costume data
				// is rebuilt on every show so a reused model always wears the currently stored
				// costume.
				this.DragHeroModel.DragedModel = this.model_heroes[h_type];
				FashionCptData fashionCptData = Singleton<FashionManager>.Instance.GetFashionCptData(User.Me.CurHero, this.thisFashionInfo);
				// bodyID is overwritten with the hero's upgrade level before the costume is
				// applied.
				fashionCptData.bodyID = User.Me.CurHero.UpgradeLevel;
				this.model_heroes[h_type].GetComponent<FashionCpt>().SetFashion(fashionCptData, 0);
			}
			else if (this.model_heroes.ContainsKey(h_type))
			{
				this.model_heroes[h_type].SetActive(false);
			}
		}
		
		private void SetBonusLabel()
		{
			// Rebuilds the bonus row from scratch. Old labels are destroyed, then one label per
			// BonusDic entry is cloned from bonusLabelPrefab and placed 180 units apart from
			// _startPos. For example, the third entry (labelIndex 2) lands at x = -207 + 360 = 153.
			// Values print as whole percents, so 0.15 shows as "+15%".
			MMUIHelper.DestroyAllChildren(this.bonusList);
			int labelIndex = 0;
			using (Dictionary<SLAttri, float>.Enumerator enumerator = this.thisFashionInfo.BonusDic.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<SLAttri, float> bonus = enumerator.Current;
					UILabel bonusLabel = UnityEngine.Object.Instantiate<UILabel>(this.bonusLabelPrefab);
					bonusLabel.transform.SetParent(this.bonusList);
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = this._startPos + new Vector3((float)labelIndex * 180f, 0f, 0f);
					bonusLabel.text = MMUIHelper.BuildString(new object[]
					{
						AttributeUIUtil.GetSLAttriString(bonus.Key),
						"+",
						string.Format("{0:0%}", bonus.Value)
					});
					labelIndex++;
				}
			}
		}
		
		public void SetFashionInfo(FashionInfo fashion)
		{
			// Public setter that also lets other code swap the costume while the popup is open;
			// the full refresh runs every time.
			this.thisFashionInfo = fashion;
			this.RefreshUI();
		}
		
		private GameObject btn_close;
		
		private GameObject btn_changeFashion;
		
		private UISprite EquipDetailBg;
		
		private UILabel label_fashionDes;
		
		private UILabel label_fashionPos;
		
		private UILabel label_fashionName;
		
		private UILabel label_matchType;
		
		private UILabel label_bonus;
		
		private UISprite fashionIcon;
		
		private Transform bonusList;
		
		private DragModel DragHeroModel;
		
		private Transform heroBg;
		
		[SerializeField]
		private UILabel bonusLabelPrefab;
		
		private FashionInfo thisFashionInfo;
		
		/// <summary>
		/// Cache of preview models by hero type, filled lazily by SelectModel and never cleared in
		/// this class.
		/// </summary>
		private Dictionary<HeroType, GameObject> model_heroes = new Dictionary<HeroType, GameObject>();
		
		/// <summary>
		/// Local position of the first bonus label inside bonusList.
		/// </summary>
		private Vector3 _startPos = new Vector3(-207f, -69f, 0f);
	}
}
