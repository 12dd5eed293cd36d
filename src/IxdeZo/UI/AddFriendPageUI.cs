/*
 * Page for finding new friends: it lists either the recommended players or the single result of a
 * name search, and lets the user send requests or ask for a new set of recommendations. The
 * IsSearchFriend flag picks which list RefreshFriends reads from FriendsManager; FindFriend sets
 * it, while ChangeFriends and OnDisable clear it. Each FriendInfo is wrapped in a FriendsData item
 * and passed to the LoopScrollView, whose callback binds it to a FriendSendItem row. The button
 * handlers only ask FriendsManager to act, so the rows change on the next RefreshUI call.
 */
namespace IxdeZo.UI
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using FensaVel;
    using FensaVel.UI;
    using UnityEngine;
    using IxdeZo.Data;

    public class AddFriendPageUI : BaseSecondPage
    {
        private UILabel label_input;
        private LoopScrollView content;
        private GameObject btn_back;
        private GameObject btn_change;
        private GameObject btn_oneKey;
        private GameObject btn_search;
        private GameObject emptyPage;

        [HideInInspector]
        public bool IsSearchFriend;
        /// <summary>
        /// Cooldown flag for ChangeFriends, cleared two seconds after each accepted refresh.
        /// </summary>
        private bool isDelay = false;
        
        public override void RefreshUI()
        {
            content.gameObject.SetActive(true);
            RefreshFriends();
            // The empty page is hidden here even when the list has no entries.
            emptyPage.gameObject.SetActive(false);
        }

        #region Unity Methods
        
        private void Awake()
        {
            LoadContent();
            UIEventListener.Get(btn_back).onClick = ClosePage;
            UIEventListener.Get(btn_search).onClick = FindFriend;
            UIEventListener.Get(btn_change).onClick = ChangeFriends;
            UIEventListener.Get(btn_oneKey).onClick = OneKeySend;
        }

        private void OnDisable()
        {
            // Reset so the page shows recommendations again the next time it opens.
            IsSearchFriend = false;
        }
        
        #endregion
        
        private void LoadContent()
        {
            content = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "content");
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            label_input = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_input");
            btn_search = MMUIHelper.FindDeepChild(gameObject, "btn_search").gameObject;
            btn_change = MMUIHelper.FindDeepChild(gameObject, "btn_change").gameObject;
            btn_oneKey = MMUIHelper.FindDeepChild(gameObject, "btn_oneKey").gameObject;
            emptyPage = MMUIHelper.FindDeepChild(gameObject, "emptyPage").gameObject;
        }
     
        public void RefreshFriends()
        {                      
            List<LoopItemData> list = new List<LoopItemData>();

            List<FriendInfo> tempFriends = new List<FriendInfo>();
            if (!IsSearchFriend)
            {
                // This is the manager's own list, so the sort below reorders that list in place.
                tempFriends = FriendsManager.Instance.RecommendFriendList;
                tempFriends.Sort(new RecommandFriendComparer());
            }
            else
            {
                // Only the searched friend is shown, and with no search result the list is empty.
                tempFriends.Clear();
                if (FriendsManager.Instance.SearchedFriend != null)
                 tempFriends.Add(FriendsManager.Instance.SearchedFriend);
            } 
            
            for (int i = 0; i < tempFriends.Count; i++)
            {
                BaseFriendsItem.FriendsData data = new BaseFriendsItem.FriendsData(tempFriends[i]);
                list.Add(data);
            }
            
            // OnInitFriendslData fills each visible row from its FriendsData.
            content.CommonInitOrReset(list, OnInitFriendslData);
        }

        private void OnInitFriendslData(LoopItemObject friend, LoopItemData itemData)
        {
            BaseFriendsItem.FriendsData data = itemData as BaseFriendsItem.FriendsData;
            FriendSendItem info = friend.widget.GetComponent<FriendSendItem>();       
            info.SetUIInfo(data.thisFriendInfo);
        }
                
        
        #region Event Callbacks
        
        private void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("FriendsWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }
        
        public void FindFriend(GameObject btn)
        {
            // Set before the search request so the next RefreshFriends shows the searched friend
            // instead of the recommendations.
            IsSearchFriend = true;
            FriendsManager.Instance.SearchFriend(label_input.text);
            Debug.Log(this.name);
        }

        public void OneKeySend(GameObject btn)
        {
            // A request goes to every player in the current recommendation list.
            FriendsManager.Instance.SendFriendRequest(FriendsManager.Instance.RecommendFriendList);
        }

        public void ChangeFriends(GameObject btn)
        {
            if (!isDelay)
            {
                IsSearchFriend = false;
                FriendsManager.Instance.SendRefreshRecFriend();
                isDelay = true;
                // Taps within the two seconds show a localized message and do not send another
                // refresh request.
                TimeHelper.StartDelayAction(() => { isDelay = false; },2f);
            }
            else
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_574"));
            }
        }
                
        #endregion
        public class RecommandFriendComparer : IComparer<FriendInfo>
        {
            public RecommandFriendComparer()
            {
                
            }
            public int Compare(FriendInfo x, FriendInfo y)
            {
                // Players with IsApply set sort after those without it, and ties fall back to
                // ascending Power. For example, with equal IsApply, Power 100 against 200 returns
                // -1, so 100 comes first.
                if (x.IsApply && !y.IsApply)
                {
                    return 1;
                }
                if (!x.IsApply && y.IsApply)
                {
                    return -1;
                }
                return x.Power.CompareTo(y.Power);

            }
        }
    }
}
