/*
 * Row for an existing friend, with a normal mode for sending and receiving friend coins and a
 * delete mode for choosing friends to remove. The selection lives in the static
 * FriendListPageUI.tempDeleteList, so RefreshUI checks membership each time and a reused row shows
 * the right mark. SetHeroInfo binds the friend, the mode and a callback, and SelectDelete toggles
 * membership and then runs that callback. The coin buttons pass the bound friend to
 * FriendsManager.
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

    public class FriendInfoItem : BaseFriendsItem
    {
        private GameObject btn_get;
        private GameObject btn_send;
        private GameObject btn_haveSend;
        private GameObject btn_haveGet;
        private GameObject btn_delete;
        private GameObject icon1;
        private GameObject icon2;
        private UILabel label_likability;
        /// <summary>
        /// Runs after every delete toggle and may be null.
        /// </summary>
        public Action SelectDeleteCallBack;
        /// <summary>
        /// Chooses delete mode over coin mode in RefreshUI.
        /// </summary>
        private bool isDeleting;
        /// <summary>
        /// Whether this row's friend is in the delete list, kept in step with the button sprite.
        /// </summary>
        private bool isSelectDelete;
        
        public class NormalFriendData : FriendsData
        {
            /// <summary>
            /// This is a separate field from FriendsData.thisFriendInfo, which this constructor
            /// leaves unset.
            /// </summary>
            public FriendInfo thisFriendInfo;
            public bool IsDeleting;

            public NormalFriendData(FriendInfo friend)
            {
                thisFriendInfo = friend;
            }
        } 
        
        #region Unity Methods
        
        protected override void Awake()
        {
            base.Awake();
            if (GetComponent<UIButton>() != null)
            {
                // Reads thisFriendInfo at click time, so the tap shows whichever friend the row
                // was last bound to.
                UIEventListener.Get(gameObject).onClick = (go) =>
                {
                    FriendsManager.Instance.ShowSimpleInfo(thisFriendInfo);                
                };
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            btn_get = MMUIHelper.FindDeepChild(gameObject, "btn_get").gameObject;
            btn_send = MMUIHelper.FindDeepChild(gameObject, "btn_send").gameObject;
            btn_haveSend = MMUIHelper.FindDeepChild(gameObject, "btn_haveSend").gameObject;
            btn_haveGet = MMUIHelper.FindDeepChild(gameObject, "btn_haveGet").gameObject;
            btn_delete = MMUIHelper.FindDeepChild(gameObject, "btn_delete").gameObject;
            label_likability = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_likability");
            icon1 = MMUIHelper.FindDeepChild(gameObject, "icon1").gameObject;
            icon2 = MMUIHelper.FindDeepChild(gameObject, "icon2").gameObject;
            // The listeners are attached here because LoadContent runs from the base Awake.
            UIEventListener.Get(btn_delete).onClick = SelectDelete;
            UIEventListener.Get(btn_send).onClick = SendFriendCoin;
            UIEventListener.Get(btn_get).onClick = GetFriendCoin;
        }   
        
        #endregion
        
        /// <summary>
        /// Sets thisFriendInfo directly, without going through SetUIInfo, and then refreshes with
        /// the new mode.
        /// </summary>
        public void SetHeroInfo(FriendInfo friend,bool isdeleting, Action action)
        {
            thisFriendInfo = friend;
            isDeleting = isdeleting;
            SelectDeleteCallBack = action;
            RefreshUI();
        }
        
        public override void RefreshUI()
        {
            base.RefreshUI();
            label_likability.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_132", thisFriendInfo.Likability.ToString());
            label_privilege.text = "VIP" + thisFriendInfo.Privilege.ToString();
            // Sprite 5.4_2_2 marks a selected row and 5.4_2_1 an unselected one. The button's
            // normal sprite changes too, so the mark stays after a hover or press.
            if (FriendListPageUI.tempDeleteList.Contains(thisFriendInfo))
            {
                btn_delete.GetComponent<UISprite>().spriteName = "5.4_2_2";
                btn_delete.GetComponent<UIButton>().normalSprite = "5.4_2_2";
                isSelectDelete = true;
            }
            else
            {
                btn_delete.GetComponent<UISprite>().spriteName = "5.4_2_1";
                btn_delete.GetComponent<UIButton>().normalSprite = "5.4_2_1";
                isSelectDelete = false;
            }
            
            // Delete mode hides all four coin buttons and shows only the delete toggle.
            if (isDeleting)
            {
                btn_delete.gameObject.SetActive(true);
                btn_get.SetActive(false);
                btn_send.SetActive(false);
                btn_haveSend.SetActive(false);
                btn_haveGet.SetActive(false);
            }
            else
            {
                btn_delete.SetActive(false);
                // NotAvailable shows neither get button, and IsSendToday decides which one of send
                // and already-sent is shown.
                btn_get.SetActive(thisFriendInfo.ReceiveState == ReceiveState.Available);
                btn_haveGet.SetActive(thisFriendInfo.ReceiveState == ReceiveState.Received);
                btn_send.SetActive(!thisFriendInfo.IsSendToday);
                btn_haveSend.SetActive(thisFriendInfo.IsSendToday);
            }
        }
        
        public void SelectDelete(GameObject btn)
        {
            // Sprite, flag and list membership flip together, so RefreshUI finds the same state on
            // a later bind.
            if (isSelectDelete)
            {
                btn_delete.GetComponent<UISprite>().spriteName = "5.4_2_1";
                btn_delete.GetComponent<UIButton>().normalSprite = "5.4_2_1";
                isSelectDelete = false;
                FriendListPageUI.tempDeleteList.Remove(thisFriendInfo);
            }
            else
            {
                btn_delete.GetComponent<UISprite>().spriteName = "5.4_2_2";
                btn_delete.GetComponent<UIButton>().normalSprite = "5.4_2_2";
                isSelectDelete = true;
                FriendListPageUI.tempDeleteList.Add(thisFriendInfo);
            }

            // The callback runs after the list changes, so it sees the new selection.
            if (SelectDeleteCallBack != null)
            {
                SelectDeleteCallBack();
            }
        }


        public void GetFriendCoin(GameObject btn)
        {
            FriendsManager.Instance.ReceiveFriendCoin(thisFriendInfo);
        }

        public void SendFriendCoin(GameObject btn)
        {
            FriendsManager.Instance.SendFriendCoin(thisFriendInfo);      
        }
    }
}
