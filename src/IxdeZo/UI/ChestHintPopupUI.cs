/*
 * Shows a small popup listing up to three chest rewards, which closes when its background is
 * tapped. OnWindowOpen reads a List<CommonRewardData> from the "RewardList" key and passes it to
 * Init. Init clears bg and lays the rewards out in a centred row. GenerateReward picks one of four
 * serialized prefabs by reward type and hands the data to that prefab's ActivityRewardItemUI. bg
 * must be found in LoadContent before OnInitialize attaches the click handler.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using System.Collections.Generic;
using IxdeZo.Data;

namespace IxdeZo.UI
{
	public class ChestHintPopupUI : MMUIBaseWindow
	{
		/// <summary>
		/// Found by name in LoadContent. It is both the tap target and the parent of every reward
		/// item.
		/// </summary>
		private GameObject bg;
		/// <summary>
		/// Prefab for currency-like rewards: gold, diamond, honour and VIP value.
		/// </summary>
		[SerializeField]
		private GameObject common;
		[SerializeField]
		private GameObject item;
		[SerializeField]
		private GameObject genius;
		[SerializeField]
		private GameObject pet;

		public void Register(string type)
		{
			MessageManager.Instance.AddListener(EventHandler,type);
		}
		
		public void Obsolete()
		{

		}

		public void EventHandler(string key, Hashtable hash)
		{

		}

		public override void OnInitialize()
		{
			base.OnInitialize();
			Register ("Data");
			// A tap on the hint closes it.
			UIEventListener.Get(bg).onClick = (GameObject go) => MMUIManager.Instance.CloseWindow("ChestHintPopup");
		}

		public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			// Callers must put a List<CommonRewardData> under "RewardList", because Init reads its
			// Count directly.
			List<CommonRewardData> RewardList = hash["RewardList"] as List<CommonRewardData>;
			Init (RewardList);
		}

		public override void LoadContent()
		{
			bg = MMUIHelper.FindDeepChild(this.gameObject, "bg").gameObject;
		}

		/// <summary>
		/// Layout by count: one item at x 0; two at -70 and 70; three at -120, 0 and 120, always on
		/// a 400-wide background. Zero rewards, or more than three, fall to the default case, which
		/// only logs a message and leaves bg empty.
		/// </summary>
		public void Init(List<CommonRewardData> RewardDataList)
		{
			MMUIHelper.DestroyAllChildren(bg.transform);

			switch(RewardDataList.Count)
			{
			default:
				Debug.Log("超出能支持的奖励数目限制");
				break;
			case 1:
				bg.GetComponent<UISprite>().width = 400;
				GameObject RewardItem0 = GenerateReward(RewardDataList[0]);
				// Each item is parented to bg before its scale and position are set, because those
				// are local values relative to bg.
				RewardItem0.transform.parent = bg.transform;
				RewardItem0.transform.localScale = Vector3.one;
				RewardItem0.transform.localPosition = new Vector3(0,0,0);
				break;
			case 2:
				bg.GetComponent<UISprite>().width = 400;
				GameObject RewardItem1 = GenerateReward(RewardDataList[0]);
				RewardItem1.transform.parent = bg.transform;
				RewardItem1.transform.localScale = Vector3.one;
				RewardItem1.transform.localPosition = new Vector3(-70,0,0);
				GameObject RewardItem2 = GenerateReward(RewardDataList[1]);
				RewardItem2.transform.parent = bg.transform;
				RewardItem2.transform.localScale = Vector3.one;
				RewardItem2.transform.localPosition = new Vector3(70,0,0);
				break;
			case 3:
				bg.GetComponent<UISprite>().width = 400;
				GameObject RewardItem3 = GenerateReward(RewardDataList[0]);
				RewardItem3.transform.parent = bg.transform;
				RewardItem3.transform.localScale = Vector3.one;
				RewardItem3.transform.localPosition = new Vector3(-120,0,0);
				GameObject RewardItem4 = GenerateReward(RewardDataList[1]);
				RewardItem4.transform.parent = bg.transform;
				RewardItem4.transform.localScale = Vector3.one;
				RewardItem4.transform.localPosition = new Vector3(0,0,0);
				GameObject RewardItem5 = GenerateReward(RewardDataList[2]);
				RewardItem5.transform.parent = bg.transform;
				RewardItem5.transform.localScale = Vector3.one;
				RewardItem5.transform.localPosition = new Vector3(120,0,0);
				break;
			}
		}

		/// <summary>
		/// Fragments share the prefab of their whole counterpart. Any reward type not listed here
		/// returns null.
		/// </summary>
		public GameObject GenerateReward(CommonRewardData reward)
		{
			switch(reward.RewardType)
			{
			case CommonRewardType.Gold:
			case CommonRewardType.Diamond:
			case CommonRewardType.Honour:
			case CommonRewardType.VipValue:
				GameObject go0 = Instantiate(common) as GameObject;
				go0.GetComponent<ActivityRewardItemUI>().SetReward(reward);
				return go0;
			case CommonRewardType.Item:
				GameObject go1 = Instantiate(item) as GameObject;
				go1.GetComponent<ActivityRewardItemUI>().SetReward(reward);
				return go1;
			case CommonRewardType.GeniusFrag:
			case CommonRewardType.Genius:
				GameObject go2 = Instantiate(genius) as GameObject;
				go2.GetComponent<ActivityRewardItemUI>().SetReward(reward);
				return go2;
			case CommonRewardType.PetFrag:
			case CommonRewardType.Pet:
				GameObject go3 = Instantiate(pet) as GameObject;
				go3.GetComponent<ActivityRewardItemUI>().SetReward(reward);
				return go3;
			}
			return null;
		}
	}
}
