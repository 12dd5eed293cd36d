using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
namespace IxdeZo.UI
{
		/// <summary>
		/// Tooltip window for a single CommonRewardData. It shows the name, an owned count (or a
		/// bonus list), a description and one icon instance under rewarditem.
		/// </summary>
		public class EDCommonTipsPopup : FensaVel.UI.MMUIBaseWindow	
		{
				
			
				private CommonRewardData thisCommonReward;
				private Transform rewarditem;
				[SerializeField]
				private GameObject common;
				[SerializeField]
				private GameObject item;
				[SerializeField]
				private GameObject equip;
				[SerializeField]
				private GameObject fashion;
				[SerializeField]
				private GameObject genius;
				[SerializeField]
				private GameObject pet;
				[SerializeField]
				private GameObject jewel;
				private UILabel label_name;
				private UILabel label_ownNum;
				private UILabel label_describe;
				
				public override void LoadContent ()  
				{

					rewarditem = MMUIHelper.FindDeepChild (this.gameObject, "rewarditem");
					label_name = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_name");
					label_ownNum = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_ownNum");
					label_describe = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_describe");
				}
			
				public override void OnWindowOpen (System.Collections.Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData)
				{
						base.OnWindowOpen (hash, windowInfoData);
						// The "ThisReward" entry must hold a CommonRewardData. Any other type
						// makes this cast throw, and RefreshUI reads the field with no null check.
						thisCommonReward = (CommonRewardData)hash ["ThisReward"];
						SetThisCommonReawrd (thisCommonReward);
				}
				
				public override void OnInitialize ()
				{
						base.OnInitialize ();

						
						// A tap on the tips closes them.
						UIEventListener.Get (MMUIHelper.FindDeepChild (gameObject, "bg").gameObject).onClick = go => MMUIManager.Instance.CloseWindow ("EDCommonTipsPopup");
				}

				/// <summary>
				/// Sets the reward and rebuilds the whole window. LoadContent must have cached the
				/// labels and rewarditem first.
				/// </summary>
				public void SetThisCommonReawrd (CommonRewardData reward)
				{
						thisCommonReward = reward;
						RefreshUI ();
				}

				public void RefreshUI ()
				{
						// The previous icon is cleared first. Calling SetThisCommonReawrd again on
						// an open window then leaves one icon under rewarditem, not a stack.
						MMUIHelper.DestroyAllChildren (rewarditem);
				
						// A reward type with no case here leaves the three labels as they were and
						// adds no icon, after the old icon has already been cleared.
						switch (thisCommonReward.RewardType) {

						case CommonRewardType.Equip:
								label_name.text = thisCommonReward.Equip.LocalName;
								// Equip has no owned count; a single space blanks the label.
								label_ownNum.text = MMUIHelper.BuildString (" ");
								label_describe.text = thisCommonReward.Equip.LocalDes;
								GameObject item1 = GameObject.Instantiate (equip) as GameObject;
								item1.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								// The window shows the name in its own label_name, so the icon's
								// copy is hidden.
								MMUIHelper.FindDeepChild (item1, "label_name").gameObject.SetActive (false);
								// Assigning transform.parent keeps the world position and scale.
								// The local scale and position are reset afterwards so the icon
								// sits on the rewarditem anchor at prefab size. Every case repeats
								// these three steps.
								item1.transform.parent = rewarditem;
								item1.transform.localScale = Vector3.one;
								item1.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Diamond:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_6");
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.Diamond);
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_19");
								// All plain currencies (Diamond, Gold, CourageEssence, GuildGold,
								// Honour, Melten) share the common icon prefab.
								GameObject item2 = GameObject.Instantiate (common) as GameObject;
								item2.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item2, "label_name").gameObject.SetActive (false);
								item2.transform.parent = rewarditem;
								item2.transform.localScale = Vector3.one;
								item2.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Gold:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_7");
								// Only Gold goes through GetSNDisplay, as a float; other
								// currencies are passed unformatted.
								label_ownNum.text =LocalizationHelper.FormatString("LOCAL_TEXT_CS_18",MMUIHelper.GetSNDisplay((float)User.Me.CurHero.Gold));
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_20");
								GameObject item3 = GameObject.Instantiate (common) as GameObject;
								item3.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item3, "label_name").gameObject.SetActive (false);
								item3.transform.parent = rewarditem;
								item3.transform.localScale = Vector3.one;
								item3.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.CourageEssence:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_21");
						
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", WorldBossManager.Instance.MyCourageEssenceNumber.ToString ());
				
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_22");
								GameObject item4 = GameObject.Instantiate (common) as GameObject;
								item4.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item4, "label_name").gameObject.SetActive (false);
								item4.transform.parent = rewarditem;
								item4.transform.localScale = Vector3.one;
								item4.transform.localPosition = Vector3.zero;
								break;
			
						case CommonRewardType.GuildGold:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_23");
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", GuildDataManager.Instance.MyGuildGoldNumber.ToString ());
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_24");
								GameObject item5 = GameObject.Instantiate (common) as GameObject;
								item5.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item5, "label_name").gameObject.SetActive (false);
								item5.transform.parent = rewarditem;
								item5.transform.localScale = Vector3.one;
								item5.transform.localPosition = Vector3.zero;
								break;
							
						case CommonRewardType.Honour:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_25");
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.CurrentHonour);
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_26");
								GameObject item6 = GameObject.Instantiate (common) as GameObject;
								item6.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item6, "label_name").gameObject.SetActive (false);
								item6.transform.parent = rewarditem;
								item6.transform.localScale = Vector3.one;
								item6.transform.localPosition = Vector3.zero;
								break;
				
						case CommonRewardType.Melten:
								label_name.text =  LocalizationHelper.FormatString ("LOCAL_TEXT_CS_11");
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.MeltValue);
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_27");
								GameObject item7 = GameObject.Instantiate (common) as GameObject;
								item7.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item7, "label_name").gameObject.SetActive (false);
								item7.transform.parent = rewarditem;
								item7.transform.localScale = Vector3.one;
								item7.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Genius:
								label_name.text = thisCommonReward.Genius.LocalName;
								// A Genius reward always shows an owned count of 1.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", 1);
								// Called on every refresh of a Genius reward, and before
								// LocalEffectDes is read.
								thisCommonReward.Genius.AddCurrentLevelForShow ();
								label_describe.text = thisCommonReward.Genius.LocalEffectDes;
								GameObject item8 = GameObject.Instantiate (genius) as GameObject;
								item8.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item8, "label_name").gameObject.SetActive (false);
								item8.transform.parent = rewarditem;
								item8.transform.localScale = Vector3.one;
								item8.transform.localPosition = Vector3.zero;
								break;
							
							
						case CommonRewardType.GeniusFrag:
								label_name.text = thisCommonReward.Genius.LocalName;
								// GeniusFrag reads its count by Genius.Id, so GeniusFragList needs
								// an entry for that id.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.GeniusFragList [thisCommonReward.Genius.Id]);
								label_describe.text = thisCommonReward.Genius.LocalDes;
								GameObject item11 = GameObject.Instantiate (genius) as GameObject;
								item11.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item11, "label_name").gameObject.SetActive (false);
								item11.transform.parent = rewarditem;
								item11.transform.localScale = Vector3.one;
								item11.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Item:
								label_name.text = thisCommonReward.Item.LocalName;
								// ItemInfoList is keyed by the Item object itself, not by an id.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.ItemInfoList [thisCommonReward.Item]);
								label_describe.text = thisCommonReward.Item.LocalDescription;
								GameObject item9 = GameObject.Instantiate (item) as GameObject;
								item9.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item9, "label_name").gameObject.SetActive (false);
								item9.transform.parent = rewarditem;
								item9.transform.localScale = Vector3.one;
								item9.transform.localPosition = Vector3.zero;
								break;
				
						case CommonRewardType.Fashion:
				       			label_name.text = thisCommonReward.fashion.LocalName;
								string des=string.Empty;

								// For fashion, the owned-count label lists attribute bonuses
								// instead. "{0:0%}" scales by 100 and rounds, so 0.15 gives "15%".
								// Entries are joined with no separator, giving
								// "<attr>+15%<attr>+5%".
								foreach(KeyValuePair<SLAttri,float> kv in thisCommonReward.fashion.BonusDic)
								{
										des+=MMUIHelper.BuildString(AttributeUIUtil.GetSLAttriString(kv.Key),"+",string.Format("{0:0%}",kv.Value));
								}

						       	label_ownNum.text = des;
					     		label_describe.text = thisCommonReward.fashion.LocalDes;
								GameObject item10 = GameObject.Instantiate (fashion) as GameObject;
								item10.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item10, "label_name").gameObject.SetActive (false);
								item10.transform.parent = rewarditem;
								item10.transform.localScale = Vector3.one;
								item10.transform.localPosition = Vector3.zero;
								break;

						
						case CommonRewardType.FashionReward:
				       			// The fashion is looked up from the reward id and used without a
				       			// null check, so the id must map to a fashion.
				       			FashionInfo info= FashionManager.Instance.GetFashionByRewardId(thisCommonReward.FashionReward.RewardId);
				       			label_name.text = info.LocalName;
					   			string des1 = string.Empty;
							
					   			foreach (KeyValuePair<SLAttri, float> kv in info.BonusDic) {
					   					des1 += MMUIHelper.BuildString (AttributeUIUtil.GetSLAttriString (kv.Key), "+", string.Format ("{0:0%}", kv.Value));
								}
							
					   			label_ownNum.text = des1;
					   			label_describe.text = info.LocalDes;
					   			GameObject item13 = GameObject.Instantiate (fashion) as GameObject;
					   			item13.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
					   			MMUIHelper.FindDeepChild (item13, "label_name").gameObject.SetActive (false);
					   			item13.transform.parent = rewarditem;
					   			item13.transform.localScale = Vector3.one;
					   			item13.transform.localPosition = Vector3.zero;
					   			break;
						// Pet and PetFrag share one branch. Both show the fragment count for PetID
						// through LOCAL_TEXT_CS_28 rather than LOCAL_TEXT_CS_18.
						case CommonRewardType.PetFrag:
						case CommonRewardType.Pet:
								label_name.text = thisCommonReward.pet.LocalName;
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_28", PetManager.Instance.GetPetFragNum (thisCommonReward.pet.PetID));
								label_describe.text = thisCommonReward.pet.LocalDes;
								GameObject item12 = GameObject.Instantiate (pet) as GameObject;
								item12.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item12, "label_name").gameObject.SetActive (false);
								item12.transform.parent = rewarditem;
								item12.transform.localScale = Vector3.one;
								item12.transform.localPosition = Vector3.zero;
								break;
						
						case IxdeZo.Data.CommonRewardType.Jewel:		
								label_name.text = thisCommonReward.jewel.LocalName;
						     	// The count is read from JewelsBag by jewel Id, so the bag needs
						     	// an entry for that id.
						     	label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", JewelManager.Instance.JewelsBag [thisCommonReward.jewel.Id]);
								label_describe.text = thisCommonReward.jewel.LocalDes;
								GameObject item14 = GameObject.Instantiate (jewel) as GameObject;
								item14.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (item14, "label_name").gameObject.SetActive (false);
								item14.transform.parent = rewarditem;
								item14.transform.localScale = Vector3.one;
								item14.transform.localPosition = Vector3.zero;
								break;
						}
						
				}
				
		}
}
