/*
 * Row for one Fb friend: it shows the name, the icon and a button that sends that friend a request
 * through FbFriendsManager. Icons are cached in the manager's iconDic, keyed by address. On a
 * cache miss a download coroutine stores the texture and then sets the icon if the row still shows
 * that address. SetFriend must run before RefreshUI, which reads every field from the bound
 * friend.
 */
namespace IxdeZo.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using DG.Tweening;
    using FensaVel;
    using FensaVel.UI;
    using UnityEngine;
    using IxdeZo.Data;

    public class FbItemUI : MonoBehaviour
    {
        /// <summary>
        /// Scroll-list item that carries one FbFriendsInfo to the page's row callback.
        /// </summary>
        public class FbFriendsData : LoopItemData
        {
            public FbFriendsInfo thisFriendInfo;
            public FbFriendsData(FbFriendsInfo friend)
            {
                thisFriendInfo = friend;
            }

            public FbFriendsData()
            {
                
            }
        }
        
        
        private  UILabel label_name;
        private  GameObject  btn_send;
        private  UITexture icon;
        private  UILabel label_nextTime;
        private FbFriendsInfo thisFriend;    
        private GameObject btn_isApply;
        
        private void Awake()
        {
            LoadContent();
            // The lambda reads thisFriend at click time, so a reused row sends to the friend it
            // was last bound to.
            UIEventListener.Get(btn_send).onClick = (go) =>
            {
                FbFriendsManager.Instance.SendFriendRequest(thisFriend);
            };
        }

        private void LoadContent()
        {
            label_name = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_name");
            btn_send = MMUIHelper.FindDeepChild(gameObject, "btn_send").gameObject;
            icon = MMUIHelper.FindDeepChild<UITexture>(gameObject, "icon");
            btn_isApply = MMUIHelper.FindDeepChild(gameObject, "btn_isApply").gameObject;
            label_nextTime = MMUIHelper.FindDeepChild<UILabel> (gameObject, "label_nextTime");
        }

        public void SetFriend(FbFriendsInfo friend)
        {
            thisFriend = friend;
            RefreshUI();
        }
        
        
        public void RefreshUI()
        {
            label_name.text = thisFriend.Name;
            if (FbFriendsManager.Instance.iconDic.ContainsKey(thisFriend.IconAddress))
            {
                icon.mainTexture = FbFriendsManager.Instance.iconDic[thisFriend.IconAddress];
            }
            else
            {
                // The icon keeps its previous texture until the download finishes.
                StartCoroutine(DownloadImage(thisFriend.IconAddress));
            }

            // An invited friend shows the next-time label and the already-applied button in place
            // of the send button.
            if (thisFriend.HasInvited)
            {
                label_nextTime.gameObject.SetActive(true);
                btn_send.gameObject.SetActive(false);                
                btn_isApply.gameObject.SetActive(true);
            }
            else
            {
                label_nextTime.gameObject.SetActive(false);
                btn_send.gameObject.SetActive(true);               
                btn_isApply.gameObject.SetActive(false);
            }
        }

        private IEnumerator DownloadImage(string url)
        {
            var www = new WWW(url);
            yield return www;
           
            var image = www.texture;
            var pngData = image.EncodeToPNG();
            www.Dispose();
            
            // Two rows can download the same address at once, and this check stops the second
            // finished download from adding a duplicate key, which Dictionary.Add would reject
            // with an exception.
            if (!FbFriendsManager.Instance.iconDic.ContainsKey(url))
            {
                FbFriendsManager.Instance.iconDic.Add(url,image);
            }
            
            // The row may be destroyed or reused before the download ends, so the icon is assigned
            // only if it still exists and still shows this address.
            if (this.icon != null && url == thisFriend.IconAddress)
            {
                icon.mainTexture = FbFriendsManager.Instance.iconDic[url];
            }
        }
       
        
    }
}
