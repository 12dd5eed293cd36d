/*
 * Lists the guild members who can still be made defenders. RefreshUI takes the current guild's
 * members, keeps those whose HeroUUID is among the battle's attenders and drops any already
 * guarding a building. The rest go to the loop scroll, which calls OnInitMemberDRewardData to fill
 * each visible row. The window subscribes to "GuildWarUI" messages when it initialises and
 * rebuilds the list every time it opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// Row data for the defender list, holding one guild member per row.
    /// </summary>
    public class DefenseMemberScrollData : LoopItemData
    {
        public GuildMemberInfo memberInfo;
        public DefenseMemberScrollData(GuildMemberInfo data)
		{
			memberInfo = data;
		}
    }

	
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	public class GuildBattleChooseDefensePopupUI : MMUIBaseWindow 
	{
		private GameObject closeBtn;
		private LoopScrollView MemberScroll;
		
		/// <summary>
		/// Relies on LoadContent having already found closeBtn, since the click handler is attached
		/// to it here.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			Register("GuildWarUI");
			UIEventListener.Get(closeBtn).onClick = OnButtonClick;
		}

		public override void OnWindowOpen(Hashtable hash ,MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
			RefreshUI();
		}

		public override void LoadContent()
		{
			closeBtn = MMUIHelper.FindDeepChild(gameObject,"closebtn").gameObject;
            MemberScroll = MMUIHelper.FindDeepChild(gameObject, "memberScroll").gameObject.GetComponent<LoopScrollView>();
		}

        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

		public void Obsolete()
		{
		}

		public void EventHandler(string key , Hashtable hash)
		{
            if (gameObject.activeSelf)
            {
            } 
		}

        public void OnButtonClick(GameObject btn)
        {

            if (btn == closeBtn)
            {
                MMUIManager.Instance.CloseWindow("GuildBattleChooseDefensePopup");
            }
        }
        /// <summary>
        /// Removes the first member whose HeroUUID matches the guard's, and leaves the list
        /// unchanged when none matches.
        /// </summary>
        void TryRemoveGuard(GuardPlayerInfo guard, List<GuildMemberInfo> validList)
        {
            GuildMemberInfo findInfo = validList.Find(t => { return t.HeroUUID == guard.HeroUUID; });
            if (findInfo != null)
            {
                validList.Remove(findInfo);
            }
        }
        public void RefreshUI()
        {
            var myAllMemberList = IxdeZo.Data.GuildDataManager.Instance.MyCurrentGuildStatus.GuildMemberList;
       
            List<GuildMemberInfo> validList = new List<GuildMemberInfo>();

            foreach (var member in myAllMemberList)
            {
                if (GuildBattleManager.Instance.AllAttenderUUIDList.Contains(member.HeroUUID))
                {
                    validList.Add(member);
                }
            }

            // Collects the HeroUUID of every guard of every building, whether defeated or not.
            List<string> inRoomMemList = new List<string>();
            GuildBattleManager.Instance.AllBuildsInfo.ForEach(build => {
                build.GuardInfoList.ForEach(member => 
                { 
                    inRoomMemList.Add(member.HeroUUID);
                });
            });

            // Example: with members A, B and C, where A and C are attenders, validList holds A and
            // C. If C guards any building, only A is listed.
            validList.RemoveAll(memberInfo => {
                return inRoomMemList.Contains(memberInfo.HeroUUID);
            });



            List<LoopItemData> generalAssistDataList = new List<LoopItemData>();

            for (int i = 0; i < validList.Count; i++)
		    {
                DefenseMemberScrollData itemData = new DefenseMemberScrollData(validList[i]);
                generalAssistDataList.Add(itemData);
            }

            MemberScroll.CommonInitOrReset(generalAssistDataList, OnInitMemberDRewardData);
        }
        /// <summary>
        /// The scroll calls this for each row it shows. It expects the item to be a
        /// DefenseMemberScrollData and the row widget to carry a DefenseMemberColumnUI.
        /// </summary>
        private void OnInitMemberDRewardData(LoopItemObject member, LoopItemData itemData)
        {
            DefenseMemberScrollData thisItemData = itemData as DefenseMemberScrollData;
            DefenseMemberColumnUI personItem = member.widget.GetComponent<DefenseMemberColumnUI>();
            personItem.InitMemberLine(thisItemData.memberInfo);
        }
	}
}
