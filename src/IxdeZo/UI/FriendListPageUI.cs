/*
 * The page draws FriendsManager's friend list in a LoopScrollView. isDeleting holds the page's
 * mode, and the static tempDeleteList holds the friends chosen for deletion. Every change of mode
 * goes through SetDeleting, which empties the selection and redraws. RefreshUI sets the count and
 * the buttons, sorts the friends, and builds one item data per friend that carries the mode, so
 * each row knows whether to offer selection.
 */
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// Page of the hero's friends, sorted by FriendComparer, with the coin buttons on each row. The
    /// delete button turns the rows into a selection (tempDeleteList); the confirm button deletes
    /// the selected friends, the cancel button leaves the selection.
    /// </summary>
    public class FriendListPageUI : BaseSecondPage
    {
        /// <summary>
        /// Being static, the list is shared by every instance of this page and outlives it.
        /// SetDeleting clears it at every change of mode.
        /// </summary>
        public static List<FriendInfo> tempDeleteList = new List<FriendInfo>();

        private LoopScrollView content;
        private UILabel label_friendNum;
        private GameObject btn_delete;
        private GameObject btn_confirmDelete;
        private GameObject btn_cancelDelete;
        private GameObject emptyPage;
        private bool isDeleting;

        private void Awake()
        {
            content = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "content");
            label_friendNum = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_friendNum");
            btn_delete = MMUIHelper.FindDeepChild(gameObject, "btn_delete").gameObject;
            btn_confirmDelete = MMUIHelper.FindDeepChild(gameObject, "btn_confirmDelete").gameObject;
            btn_cancelDelete = MMUIHelper.FindDeepChild(gameObject, "btn_cancelDelete").gameObject;
            emptyPage = MMUIHelper.FindDeepChild(gameObject, "emptyPage").gameObject;
            UIEventListener.Get(btn_delete).onClick = go => SetDeleting(true);
            UIEventListener.Get(btn_cancelDelete).onClick = go => SetDeleting(false);
            UIEventListener.Get(btn_confirmDelete).onClick = go =>
            {
                // A copy is passed, so the Clear in the SetDeleting call that follows does not
                // empty the list given to DeleteFriend.
                FriendsManager.Instance.DeleteFriend(new List<FriendInfo>(tempDeleteList));
                SetDeleting(false);
            };
        }

        private void SetDeleting(bool deleting)
        {
            isDeleting = deleting;
            // Both entering and leaving deletion start from an empty selection.
            tempDeleteList.Clear();
            RefreshUI();
        }

        public override void RefreshUI()
        {
            List<FriendInfo> friends = FriendsManager.Instance.FriendsList;
            // Shows the count against the limit, for example "12/50".
            label_friendNum.text = friends.Count + "/" + MonoSingleton<UniData>.Instance.FriendLimit;
            // The delete button is hidden while a deletion is in progress and when there are no
            // friends to delete.
            btn_delete.SetActive(!isDeleting && friends.Count > 0);
            btn_confirmDelete.SetActive(isDeleting);
            btn_cancelDelete.SetActive(isDeleting);
            emptyPage.SetActive(friends.Count == 0);
            content.gameObject.SetActive(friends.Count > 0);
            // Sorts in place the list object that FriendsList returned.
            friends.Sort(new BaseFriendsItem.FriendComparer());
            List<LoopItemData> list = new List<LoopItemData>();
            foreach (FriendInfo friend in friends)
            {
                list.Add(new FriendInfoItem.NormalFriendData(friend) { IsDeleting = isDeleting });
            }
            content.CommonInitOrReset(list, OnInitFriendData);
        }

        private void OnInitFriendData(LoopItemObject item, LoopItemData itemData)
        {
            FriendInfoItem.NormalFriendData data = itemData as FriendInfoItem.NormalFriendData;
            // The cast relies on every item coming from RefreshUI, whose list holds only
            // NormalFriendData.
            item.widget.GetComponent<FriendInfoItem>().SetHeroInfo(data.thisFriendInfo, data.IsDeleting, null);
        }
    }
}
