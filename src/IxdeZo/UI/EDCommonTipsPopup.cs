/*
 * Shows a popup describing one reward. OnWindowOpen reads a CommonRewardData from the "ThisReward"
 * entry of the open hashtable and passes it to SetThisCommonReawrd, which stores it and calls
 * RefreshUI. RefreshUI fills the name, owned-count and description labels for the reward's type.
 * It then places one clone of a type-specific prefab under the "rewarddata" container. LoadContent
 * must have found the container and labels first, and OnInitialize makes a tap on the background
 * close the window.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;
namespace IxdeZo.UI
{
		public class EDCommonTipsPopup : FensaVel.UI.MMUIBaseWindow	
		{
				
			
				/// <summary>
				/// The reward on display. It is set by OnWindowOpen or SetThisCommonReawrd, and
				/// every branch of RefreshUI reads it.
				/// </summary>
				private CommonRewardData thisCommonReward;
				/// <summary>
				/// Container that receives the icon clone. It is emptied at the start of each
				/// RefreshUI, so repeated refreshes leave only one icon.
				/// </summary>
				private Transform rewarditem;
				/// <summary>
				/// Prefab templates cloned by RefreshUI. common serves Diamond, Gold,
				/// CourageEssence, GuildGold, Honour and Melten. genius serves Genius and
				/// GeniusFrag, pet serves Pet and PetFrag, and fashion serves Fashion and
				/// FashionReward.
				/// </summary>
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
				/// <summary>
				/// The three text labels are looked up by child name in LoadContent and rewritten
				/// by every case of RefreshUI.
				/// </summary>
				private UILabel label_name;
				private UILabel label_ownNum;
				private UILabel label_describe;
				
				public override void LoadContent ()  
				{

					// These lookups fill the fields that RefreshUI writes, so LoadContent has to
					// run before any reward is shown.
					rewarditem = MMUIHelper.FindDeepChild (this.gameObject, "rewarditem");
					label_name = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_name");
					label_ownNum = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_ownNum");
					label_describe = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_describe");
				}
			
				public override void OnWindowOpen (System.Collections.Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData)
				{
						base.OnWindowOpen (hash, windowInfoData);
						// The opener must store a CommonRewardData under "ThisReward". Any other
						// type throws at this cast. A missing key gives null from the Hashtable,
						// and RefreshUI then dereferences it when it reads RewardType.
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
				/// Lets a caller switch to another reward without reopening the window: it replaces
				/// the stored reward and rebuilds the labels and icon.
				/// </summary>
				public void SetThisCommonReawrd (CommonRewardData reward)
				{
						thisCommonReward = reward;
						RefreshUI ();
				}

				public void RefreshUI ()
				{
						// Removes the icon from the previous call. If RewardType matches no case
						// below, the labels keep their old text and the container stays empty.
						MMUIHelper.DestroyAllChildren (rewarditem);
				
						// Every case follows the same steps: set the labels, clone a prefab, hand
						// the reward to its ActivityRewardItemUI, and hide the clone's own
						// "label_name" so the name appears only in this popup's label.
						switch (thisCommonReward.RewardType) {

						case CommonRewardType.Equip:
								label_name.text = thisCommonReward.Equip.LocalName;
								// Equip has no owned count, so the line is filled with a single
								// space.
								label_ownNum.text = MMUIHelper.BuildString (" ");
								label_describe.text = thisCommonReward.Equip.LocalDes;
								GameObject equipIcon = GameObject.Instantiate (equip);
								equipIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (equipIcon, "label_name").gameObject.SetActive (false);
								// Assigning transform.parent keeps the clone's world transform, so
								// its local scale and position are reset afterwards to sit at the
								// container's origin at the container's scale.
								equipIcon.transform.parent = rewarditem;
								equipIcon.transform.localScale = Vector3.one;
								equipIcon.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Diamond:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_6");
								// The owned line passes the current hero's value to format key
								// LOCAL_TEXT_CS_18. Most of the cases below reuse that key with
								// their own count.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.Diamond);
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_19");
								GameObject diamondIcon = GameObject.Instantiate (common);
								diamondIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (diamondIcon, "label_name").gameObject.SetActive (false);
								diamondIcon.transform.parent = rewarditem;
								diamondIcon.transform.localScale = Vector3.one;
								diamondIcon.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Gold:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_7");
								// Gold is cast to float and run through GetSNDisplay before
								// formatting, unlike the raw counts in the other cases.
								label_ownNum.text =LocalizationHelper.FormatString("LOCAL_TEXT_CS_18",MMUIHelper.GetSNDisplay((float)User.Me.CurHero.Gold));
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_20");
								GameObject goldIcon = GameObject.Instantiate (common);
								goldIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (goldIcon, "label_name").gameObject.SetActive (false);
								goldIcon.transform.parent = rewarditem;
								goldIcon.transform.localScale = Vector3.one;
								goldIcon.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.CourageEssence:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_21");
						
								// This count is turned into a string before being passed to the
								// formatter.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", WorldBossManager.Instance.MyCourageEssenceNumber.ToString ());
				
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_22");
								GameObject courageEssenceIcon = GameObject.Instantiate (common);
								courageEssenceIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (courageEssenceIcon, "label_name").gameObject.SetActive (false);
								courageEssenceIcon.transform.parent = rewarditem;
								courageEssenceIcon.transform.localScale = Vector3.one;
								courageEssenceIcon.transform.localPosition = Vector3.zero;
								break;
			
						case CommonRewardType.GuildGold:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_23");
								// As with CourageEssence, the guild gold count is passed as a
								// string.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", GuildDataManager.Instance.MyGuildGoldNumber.ToString ());
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_24");
								GameObject guildGoldIcon = GameObject.Instantiate (common);
								guildGoldIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (guildGoldIcon, "label_name").gameObject.SetActive (false);
								guildGoldIcon.transform.parent = rewarditem;
								guildGoldIcon.transform.localScale = Vector3.one;
								guildGoldIcon.transform.localPosition = Vector3.zero;
								break;
							
						case CommonRewardType.Honour:
								label_name.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_25");
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.CurrentHonour);
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_26");
								GameObject honourIcon = GameObject.Instantiate (common);
								honourIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (honourIcon, "label_name").gameObject.SetActive (false);
								honourIcon.transform.parent = rewarditem;
								honourIcon.transform.localScale = Vector3.one;
								honourIcon.transform.localPosition = Vector3.zero;
								break;
				
						case CommonRewardType.Melten:
								label_name.text =  LocalizationHelper.FormatString ("LOCAL_TEXT_CS_11");
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.MeltValue);
								label_describe.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_27");
								GameObject meltenIcon = GameObject.Instantiate (common);
								meltenIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (meltenIcon, "label_name").gameObject.SetActive (false);
								meltenIcon.transform.parent = rewarditem;
								meltenIcon.transform.localScale = Vector3.one;
								meltenIcon.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Genius:
								label_name.text = thisCommonReward.Genius.LocalName;
								// Genius shows a fixed count of 1 instead of a lookup.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", 1);
								// Runs before LocalEffectDes is read, so the description reflects
								// whatever this call changes. Each further RefreshUI on the same
								// Genius object calls it again.
								thisCommonReward.Genius.AddCurrentLevelForShow ();
								label_describe.text = thisCommonReward.Genius.LocalEffectDes;
								GameObject geniusIcon = GameObject.Instantiate (genius);
								geniusIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (geniusIcon, "label_name").gameObject.SetActive (false);
								geniusIcon.transform.parent = rewarditem;
								geniusIcon.transform.localScale = Vector3.one;
								geniusIcon.transform.localPosition = Vector3.zero;
								break;
							
							
						case CommonRewardType.GeniusFrag:
								label_name.text = thisCommonReward.Genius.LocalName;
								// The fragment list is indexed by the genius Id, so that Id must
								// be present in it.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.GeniusFragList [thisCommonReward.Genius.Id]);
								label_describe.text = thisCommonReward.Genius.LocalDes;
								GameObject geniusFragIcon = GameObject.Instantiate (genius);
								geniusFragIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (geniusFragIcon, "label_name").gameObject.SetActive (false);
								geniusFragIcon.transform.parent = rewarditem;
								geniusFragIcon.transform.localScale = Vector3.one;
								geniusFragIcon.transform.localPosition = Vector3.zero;
								break;

						case CommonRewardType.Item:
								label_name.text = thisCommonReward.Item.LocalName;
								// ItemInfoList is keyed by the Item object itself, not by an id.
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", User.Me.CurHero.ItemInfoList [thisCommonReward.Item]);
								label_describe.text = thisCommonReward.Item.LocalDescription;
								GameObject itemIcon = GameObject.Instantiate (item);
								itemIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (itemIcon, "label_name").gameObject.SetActive (false);
								itemIcon.transform.parent = rewarditem;
								itemIcon.transform.localScale = Vector3.one;
								itemIcon.transform.localPosition = Vector3.zero;
								break;
				
						case CommonRewardType.Fashion:
				       			label_name.text = thisCommonReward.fashion.LocalName;
								string bonusText=string.Empty;

								// Entries are joined with no separator. For example, a value of
								// 0.15 formats with "{0:0%}" as "15%", giving attribute text + "+"
								// + "15%".
								foreach(KeyValuePair<SLAttri,float> kv in thisCommonReward.fashion.BonusDic)
								{
										bonusText+=MMUIHelper.BuildString(AttributeUIUtil.GetSLAttriString(kv.Key),"+",string.Format("{0:0%}",kv.Value));
								}

						       	label_ownNum.text = bonusText;
					     		label_describe.text = thisCommonReward.fashion.LocalDes;
								GameObject fashionIcon = GameObject.Instantiate (fashion);
								fashionIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (fashionIcon, "label_name").gameObject.SetActive (false);
								fashionIcon.transform.parent = rewarditem;
								fashionIcon.transform.localScale = Vector3.one;
								fashionIcon.transform.localPosition = Vector3.zero;
								break;

						
						case CommonRewardType.FashionReward:
				       			// FashionReward carries only a RewardId. The name, bonuses and
				       			// description all come from the FashionInfo that FashionManager
				       			// returns for it.
				       			FashionInfo fashionInfo= FashionManager.Instance.GetFashionByRewardId(thisCommonReward.FashionReward.RewardId);
				       			label_name.text = fashionInfo.LocalName;
					   			string rewardBonusText = string.Empty;
							
					   			foreach (KeyValuePair<SLAttri, float> kv in fashionInfo.BonusDic) {
					   					rewardBonusText += MMUIHelper.BuildString (AttributeUIUtil.GetSLAttriString (kv.Key), "+", string.Format ("{0:0%}", kv.Value));
								}
							
					   			label_ownNum.text = rewardBonusText;
					   			label_describe.text = fashionInfo.LocalDes;
					   			GameObject fashionRewardIcon = GameObject.Instantiate (fashion);
					   			fashionRewardIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
					   			MMUIHelper.FindDeepChild (fashionRewardIcon, "label_name").gameObject.SetActive (false);
					   			fashionRewardIcon.transform.parent = rewarditem;
					   			fashionRewardIcon.transform.localScale = Vector3.one;
					   			fashionRewardIcon.transform.localPosition = Vector3.zero;
					   			break;
						// PetFrag falls through to the Pet handling. Its owned line uses
						// LOCAL_TEXT_CS_28 with the fragment count that PetManager reports for the
						// pet's PetID.
						case CommonRewardType.PetFrag:
						case CommonRewardType.Pet:
								label_name.text = thisCommonReward.pet.LocalName;
								label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_28", PetManager.Instance.GetPetFragNum (thisCommonReward.pet.PetID));
								label_describe.text = thisCommonReward.pet.LocalDes;
								GameObject petIcon = GameObject.Instantiate (pet);
								petIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (petIcon, "label_name").gameObject.SetActive (false);
								petIcon.transform.parent = rewarditem;
								petIcon.transform.localScale = Vector3.one;
								petIcon.transform.localPosition = Vector3.zero;
								break;
						
						case IxdeZo.Data.CommonRewardType.Jewel:		
								label_name.text = thisCommonReward.jewel.LocalName;
						     	// The bag is indexed by the jewel Id, so that Id must be present.
						     	label_ownNum.text = LocalizationHelper.FormatString ("LOCAL_TEXT_CS_18", JewelManager.Instance.JewelsBag [thisCommonReward.jewel.Id]);
								label_describe.text = thisCommonReward.jewel.LocalDes;
								GameObject jewelIcon = GameObject.Instantiate (jewel);
								jewelIcon.GetComponent<ActivityRewardItemUI> ().SetReward (thisCommonReward);
								MMUIHelper.FindDeepChild (jewelIcon, "label_name").gameObject.SetActive (false);
								jewelIcon.transform.parent = rewarditem;
								jewelIcon.transform.localScale = Vector3.one;
								jewelIcon.transform.localPosition = Vector3.zero;
								break;
						}
						
				}
				
		}
}
