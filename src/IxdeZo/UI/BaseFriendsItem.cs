/*
 * Base row for one friend entry in the scroll lists: it finds its child widgets and fills them
 * from a FriendInfo. Awake calls the virtual LoadContent, so a subclass that overrides it adds its
 * own lookups before any data is bound. SetUIInfo stores the friend and calls the virtual
 * RefreshUI, which subclasses extend or replace. The nested FriendsData carries a FriendInfo
 * through the LoopScrollView, and FriendComparer defines an order for friend lists.
 */
namespace IxdeZo.UI
{
    using System.Collections.Generic;
    using DG.Tweening;
    using FensaVel;
    using FensaVel.UI;
    using UnityEngine;
    using IxdeZo.Data;

    public class BaseFriendsItem : MonoBehaviour
    {
        protected GameObject HeroName;
        protected UILabel label_heroType;
        protected UILabel label_power;
        protected UILabel label_lastLogin;
        protected UISprite headIcon;
        protected UISprite headFrame;
        protected UILabel label_privilege;
        protected GameObject privilege;
        /// <summary>
        /// The friend this row shows, set by SetUIInfo or by a subclass's own setter.
        /// </summary>
        protected FriendInfo thisFriendInfo;
        
        #region Unity Methods

        private void Start()
        {
        }

        #endregion
        
        #region Methods

        protected virtual void LoadContent()
        {
            HeroName = MMUIHelper.FindDeepChild(gameObject, "HeroName").gameObject;
            label_heroType = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_heroType");
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
            label_lastLogin = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_lastLogin");
            headIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headIcon");
            headFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "headFrame");
            privilege = MMUIHelper.FindDeepChild(gameObject, "privilege").gameObject;
            label_privilege = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_privilege");
        }

        protected virtual void Awake()
        {
            // This is a virtual call, so a subclass's LoadContent override runs here too.
            LoadContent();
        }

        #endregion
        private void Update()
        {
        
        }


   
        public virtual void SetUIInfo(FriendInfo friend)
        {
            // Must be set before RefreshUI, which reads every field from this value.
            thisFriendInfo = friend;
            RefreshUI();
        }


        public virtual void RefreshUI()
        {
            HeroName.GetComponent<HeroNameUI>().RefreshName(thisFriendInfo.Name, thisFriendInfo.RebornLevel, thisFriendInfo.CardType, thisFriendInfo.CurLevel);
            // The type description takes the sum of UpgradeLevel and RebornLevel as its level.
            label_heroType.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_99"), ":", 
                HeroUIUtil.GetHeroTypeDes(thisFriendInfo.HType,thisFriendInfo.UpgradeLevel+thisFriendInfo.RebornLevel));
            label_power.text = MMUIHelper.BuildString(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_50"), ":", thisFriendInfo.Power);
            headIcon.spriteName = HeroUIUtil.GetHeroHeadIconName(thisFriendInfo.HType);
            headFrame.spriteName = HeroUIUtil.GetHeadFrameSpriteName(thisFriendInfo.FrameId);
            label_lastLogin.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_131", TimeViewHelper.GetTimeString(thisFriendInfo.OfflineTime));
            label_privilege.text = "VIP" + thisFriendInfo.Privilege.ToString();
            // The VIP text is always set, but its badge shows only when Privilege is above 0, so
            // VIP0 stays hidden.
            privilege.SetActive(thisFriendInfo.Privilege > 0);
        }

        #region Comparer

        public class FriendComparer : IComparer<FriendInfo>
        {
            /// <summary>
            /// Rank used for sorting: Available is 2, Received is 1, and NotAvailable or any other
            /// state is 0.
            /// </summary>
            public int TypeToInt(ReceiveState state)
            {
                switch (state)
                {
                    case ReceiveState.Available:
                        return 2;
                    case ReceiveState.NotAvailable:
                        return 0;
                    case ReceiveState.Received:
                        return 1;
                    default: return 0;
                }
            }
            public int Compare(FriendInfo x, FriendInfo y)
            {
                // Higher rank comes first, and equal ranks are ordered by Likability and then by
                // Power, both descending. For example, x Available (2) against y Received (1)
                // returns -1, so x comes first. With equal rank and Likability, Power 300 against
                // 200 returns -1, so 300 comes first.
                if (TypeToInt(x.ReceiveState) > TypeToInt(y.ReceiveState))
                {
                    return -1;
                }
        
                else if (TypeToInt(x.ReceiveState) == TypeToInt(y.ReceiveState))
                {
                    if (x.Likability.CompareTo(y.Likability) == 0)
                    {
                        return -x.Power.CompareTo(y.Power);
                    }
                    return -x.Likability.CompareTo(y.Likability);
                }
                
                return 1;

            }
        }

        /// <summary>
        /// Scroll-list item that carries one FriendInfo to the row callback.
        /// </summary>
        public class FriendsData : LoopItemData
        {
            public FriendInfo thisFriendInfo;
            public FriendsData(FriendInfo friend)
            {
                thisFriendInfo = friend;
            } 
            public FriendsData()
            {

            }
        }

        #endregion
    }
}
