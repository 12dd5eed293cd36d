/*
 * Row for one incoming friend request: it reuses the base row's widgets and adds agree and ignore
 * buttons. It keeps its own FriendRequestInfo, set by SetRequestInfo. Its RefreshUI replaces the
 * base version, so the widgets are filled from the request and not from a FriendInfo. The agree
 * and ignore buttons pass that request to FriendsManager.
 */
namespace IxdeZo.UI
{
    using DG.Tweening;
    using FensaVel;
    using FensaVel.UI;
    using UnityEngine;
    using IxdeZo.Data;

    public class FriendApplyItem : BaseFriendsItem
    {
        /// <summary>
        /// Scroll-list item that carries one FriendRequestInfo to the page's row callback.
        /// </summary>
        public class FriendsRequestData : LoopItemData
        {
            public FriendRequestInfo thisRequest;
            public FriendsRequestData(FriendRequestInfo request)
            {
                thisRequest = request;
            }
            public FriendsRequestData()
            {

            }
        }
        
        private GameObject btn_agree;
        private GameObject btn_ignore;
        private FriendRequestInfo thisFriendRequest;
            
        #region Unity Methods

        protected override void LoadContent()
        {
            base.LoadContent();
            btn_agree = MMUIHelper.FindDeepChild(gameObject, "btn_agree").gameObject;
            btn_ignore = MMUIHelper.FindDeepChild(gameObject, "btn_ignore").gameObject;
        }

        protected override void Awake()
        {
            // The base Awake calls the overridden LoadContent, so both buttons are found before
            // the listeners below are attached.
            base.Awake();
            UIEventListener.Get(btn_agree).onClick = AgreeFriend;
            UIEventListener.Get(btn_ignore).onClick = IgnoreFriend;
            // A tap on the row itself shows the requester's info only when the row has a UIButton.
            if (GetComponent<UIButton>() != null)
            {
                UIEventListener.Get(gameObject).onClick = (go) =>
                {
                    FriendsManager.Instance.ShowSimpleInfo(thisFriendRequest);                
                };
            }
        }
        #endregion
     
        
        /// <summary>
        /// Does not call base.RefreshUI, which reads the base thisFriendInfo rather than the
        /// request.
        /// </summary>
        public override void RefreshUI()
        {
            HeroName.GetComponent<HeroNameUI>().RefreshName(thisFriendRequest.Name, thisFriendRequest.RebornLevel, thisFriendRequest.CardType, thisFriendRequest.CurLevel);
            label_heroType.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_99"), ":", HeroUIUtil.GetHeroTypeDes(thisFriendRequest.HType,thisFriendRequest.UpgradeLevel+thisFriendRequest.RebornLevel));
            label_power.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_50"), ":", thisFriendRequest.Power);
            headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(thisFriendRequest.HType);
            headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(thisFriendRequest.FrameId);
            // Unlike the base row, the last-login label shows the bare time string without the
            // localized wrapper.
            label_lastLogin.text = TimeViewHelper.GetTimeString(thisFriendRequest.OfflineTime);
            label_privilege.text = "VIP" + thisFriendRequest.Privilege.ToString();
            privilege.SetActive(thisFriendRequest.Privilege > 0);
        }
        
        public void SetRequestInfo(FriendRequestInfo request)
        {
            thisFriendRequest = request;
            RefreshUI();
        }

        public void AgreeFriend(GameObject btn)
        {
            FriendsManager.Instance.PassFriendRequest(thisFriendRequest);  
        }

        public void IgnoreFriend(GameObject btn)
        {
            FriendsManager.Instance.IgnoreFriendRequest(thisFriendRequest);        
        }
    }
}
