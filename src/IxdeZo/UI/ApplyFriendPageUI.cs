/*
 * Page that lists incoming friend requests from FriendsManager.FriendRequestList and shows how
 * many there are. RefreshUI switches between the scroll list and an empty page by that count.
 * RefreshFriends wraps each FriendRequestInfo in a FriendsRequestData item, and the scroll view's
 * callback binds it to a FriendApplyItem row, whose buttons accept or ignore the request.
 */
namespace IxdeZo.UI
{
    using System.Collections.Generic;
    using DG.Tweening;
    using FensaVel;
    using FensaVel.UI;
    using UnityEngine;
    using IxdeZo.Data;

    public class ApplyFriendPageUI : BaseSecondPage
    {
        private LoopScrollView content;
        private UILabel label_totalApplyNum;
        private GameObject btn_back;
        private GameObject emptyPage;

        public override void RefreshUI()
        {
            // With zero requests the list is hidden but not rebuilt, so its old rows stay behind
            // the empty page.
            if (FriendsManager.Instance.FriendRequestList.Count > 0)
            {
                content.gameObject.SetActive(true);
                RefreshFriends();
                emptyPage.gameObject.SetActive(false);
            }
            else
            {
                emptyPage.gameObject.SetActive(true);
                content.gameObject.SetActive(false);
            }
            // The count label is updated in both branches, so it reads 0 on the empty page.
            label_totalApplyNum.text = FriendsManager.Instance.FriendRequestList.Count.ToString();
        }
        
        #region Unity Methods
        
        private void Awake()
        {
            LoadContent();

            UIEventListener.Get(btn_back).onClick = ClosePage;
        }

        private void LoadContent()
        {
            label_totalApplyNum = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_totalApplyNum");
            content = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "content");
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            emptyPage = MMUIHelper.FindDeepChild(gameObject, "emptyPage").gameObject;
        }

        private void Update()
        {
        
        }
        
        #endregion
        #region Event Callbacks
        
        private void ClosePage(GameObject btn)
        {
            // Closing leaves the whole friends window and returns to the castle window.
            Singleton<MMUIManager>.Instance.CloseWindow("FriendsWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }
        
        #endregion
       
        
        public void RefreshFriends()
        {                      
            List<LoopItemData> list = new List<LoopItemData>();

            List<FriendRequestInfo> tempFriends = new List<FriendRequestInfo>();
            // This is the manager's list itself, so the rows are built from the current requests.
            tempFriends = FriendsManager.Instance.FriendRequestList;
            for (int i = 0; i < tempFriends.Count; i++)
            {
                FriendApplyItem.FriendsRequestData data = new FriendApplyItem.FriendsRequestData(tempFriends[i]);
                list.Add(data);
            }
            
            // OnInitFriendslData binds each visible row to its request.
            content.CommonInitOrReset(list, OnInitFriendslData);
        }

        private void OnInitFriendslData(LoopItemObject friend, LoopItemData itemData)
        {
            FriendApplyItem.FriendsRequestData data = itemData as FriendApplyItem.FriendsRequestData;
            FriendApplyItem info = friend.widget.GetComponent<FriendApplyItem>();       
            info.SetRequestInfo(data.thisRequest);
        }
    }
}
