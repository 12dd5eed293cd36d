/*
 * Page listing the player's Fb friends from FbFriendsManager. The first RefreshUI call only asks
 * the manager for the friend list and shows the empty page. Later calls show either the empty page
 * or the scroll list, depending on whether FbFriendsList has entries. RefreshFriendsList wraps
 * each FbFriendsInfo in an FbFriendsData item, and the scroll view's callback binds it to an
 * FbItemUI row.
 */
namespace IxdeZo.UI
{
    using System.Collections.Generic;
    using DG.Tweening;
    using FensaVel;
    using FensaVel.UI;
    using UnityEngine;
    using IxdeZo.Data;

    public class FbFriendPageUI : BaseSecondPage
    {
        private LoopScrollView content;
        private GameObject emptyPage;
        /// <summary>
        /// Set on the first RefreshUI, so the friend list is requested only once for each page
        /// instance.
        /// </summary>
        private bool HasAdkForFriend = false;
        private GameObject btn_back;

        #region Override Methods
        
        #region Unity Methods
        
        private void Awake()
        {
            LoadContent();

            UIEventListener.Get(btn_back).onClick = ClosePage;
        }

        private void LoadContent()
        {
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            emptyPage = MMUIHelper.FindDeepChild(gameObject, "emptyPage").gameObject;
            content = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "content");
        }

        #endregion
        
        public override void RefreshUI()
        {
            if (HasAdkForFriend)
            {
                if (FbFriendsManager.Instance.FbFriendsList.Count == 0)
                {
                    emptyPage.SetActive(true);
                    content.gameObject.SetActive(false);
                }
                else
                {
                    emptyPage.SetActive(false);
                    content.gameObject.SetActive(true);
                    RefreshFriendsList();
                }
            }
            else
            {
                // Set before the request, so a later call that finds the list empty shows the
                // empty page and does not ask again.
                HasAdkForFriend = true;
                emptyPage.SetActive(true);
                FbFriendsManager.Instance.AskForFbFriends();
            }

        }
        
        private void RefreshFriendsList()
        {                      
            List<LoopItemData> list = new List<LoopItemData>();

            List<FbFriendsInfo> tempFriends = new List<FbFriendsInfo>();
            tempFriends = FbFriendsManager.Instance.FbFriendsList;
            
            for (int i = 0; i < tempFriends.Count; i++)
            {
                FbItemUI.FbFriendsData data = new FbItemUI.FbFriendsData(tempFriends[i]);
                Debug.Log("id:"+tempFriends[i].Id.ToString() + "   name:"+ tempFriends[i].Name);
                list.Add(data);
            }
            
            content.CommonInitOrReset(list, OnInitFriendslData);
        }

        #endregion
        
        private void ClosePage(GameObject btn)
        {
            // Same exit as the other friend pages: close the friends window and open the castle
            // window.
            Singleton<MMUIManager>.Instance.CloseWindow("FriendsWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }

        private void OnInitFriendslData(LoopItemObject friend, LoopItemData itemData)
        {
            FbItemUI.FbFriendsData data = itemData as FbItemUI.FbFriendsData;
            FbItemUI itemUI = friend.widget.GetComponent<FbItemUI>();
            // Binds the row to its friend, and the row then loads the friend's icon itself.
            itemUI.SetFriend(data.thisFriendInfo);
        }
    }
}
