/*
 * The window holds five pages, indexed in parallel by PageNames and TabNames; curPage is the one
 * shown. ShowPage switches the visible page and RefreshPage redraws it. The chat page is filled
 * here from ChatRoomDataManager, while each other page is a BaseSecondPage that redraws itself.
 * OnInitialize builds one emotion cell per entry of EmotionInfoList. A chosen emotion comes back
 * as "ChooseEmotion" on "Data" and is appended to the chat input.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The friends window (the hub's btn_friend): the friend list, add-friend, request and
    /// social-network pages and the chat page (whose btn_redPackList shows the room's red packs), one
    /// shown at a time by its tab button; btn_account opens the player's account detail. The friend and
    /// chat events on "Data" redraw the page shown.
    /// </summary>
    public class FriendsWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// PageNames[i] pairs with TabNames[i]. Index 4, "ChatPage", is the one that RefreshPage
        /// fills itself.
        /// </summary>
        private static readonly string[] PageNames = { "FriendListPage", "AddFriendPage", "ApplyFriendPage", "FbFriendPage", "ChatPage" };
        private static readonly string[] TabNames = { "btn_friendList", "btn_addFriend", "btn_applyFriend", "btn_fbFriend", "btn_chat" };

        private readonly List<GameObject> pages = new List<GameObject>();
        private int curPage;
        private LoopScrollView chatContent;
        private UIInput chatInput;
        private Transform emotionGrid;
        public GameObject emotionCell;

        public override void LoadContent()
        {
            foreach (string pageName in PageNames)
            {
                pages.Add(MMUIHelper.FindDeepChild(gameObject, pageName).gameObject);
            }
            chatContent = MMUIHelper.FindDeepChild<LoopScrollView>(gameObject, "chatContent");
            chatInput = MMUIHelper.FindDeepChild<UIInput>(gameObject, "chatInput");
            emotionGrid = MMUIHelper.FindDeepChild(gameObject, "emotionGrid");
        }

        public override void OnInitialize()
        {
            for (int i = 0; i < TabNames.Length; i++)
            {
                // Each lambda needs its own copy of the index. Capturing i directly would leave
                // every tab with i's final value, 5, which is outside pages.
                int page = i;
                UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, TabNames[i]).gameObject).onClick = go => ShowPage(page);
            }
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = go =>
            {
                MMUIManager.Instance.CloseWindow("FriendsWindow");
                // Closing the window leads back to CastleWindow.
                MMUIManager.Instance.OpenWindow("CastleWindow");
            };
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_redPackList").gameObject).onClick = go => MMUIManager.Instance.OpenWindow("RedPackCheckPopup");
            // The account detail's start: no line of the game opens it.
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_account").gameObject).onClick = go => MMUIManager.Instance.OpenWindow("AccountDetailPopup");
            foreach (EmotionBaseInfo emotion in MonoSingleton<LocalData>.Instance.EmotionInfoList)
            {
                // The cells are built once, in OnInitialize, under emotionGrid, with one cell per
                // emotion.
                GameObject cell = (GameObject)Instantiate(emotionCell, emotionGrid);
                cell.name = "emotion_" + emotion.PrefebName;
                cell.GetComponent<chatRoomEmotionPrefebCtrl>().Init(emotion);
            }
            MessageManager.Instance.AddListener(EventHandler, "Data");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // curPage starts at 0, the friend list, and is kept across closes, so reopening shows
            // the last page that was viewed.
            ShowPage(curPage);
        }

        private void ShowPage(int page)
        {
            curPage = page;
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].SetActive(i == page);
            }
            RefreshPage();
        }

        private void RefreshPage()
        {
            // Index 4 is "ChatPage". Its lines are rebuilt from the whole ChatLineList on every
            // refresh.
            if (curPage == 4)
            {
                List<LoopItemData> lines = new List<LoopItemData>();
                foreach (ChatLineData line in ChatRoomDataManager.Instance.ChatLineList)
                {
                    lines.Add(new ChatLineScrollData(line));
                }
                chatContent.CommonInitOrReset(lines, (item, data) =>
                    item.widget.GetComponent<ChatColumn>().InitializeChatColumn((data as ChatLineScrollData).thisLine));
            }
            else
            {
                // Relies on every page other than the chat page carrying a BaseSecondPage
                // component.
                pages[curPage].GetComponent<BaseSecondPage>().RefreshUI();
            }
        }

        private void EventHandler(string key, Hashtable hash)
        {
            // While the window is inactive, events are dropped; OnWindowOpen redraws the current
            // page when the window is reopened.
            if (!gameObject.activeSelf)
            {
                return;
            }
            if (key == "ChooseEmotion")
            {
                // The emotion's text is appended after whatever has already been typed.
                chatInput.value += hash["newValue"] as string;
            }
            else if (key == "NewChatLine" || key.Contains("Friend"))
            {
                RefreshPage();
            }
        }
    }
}
