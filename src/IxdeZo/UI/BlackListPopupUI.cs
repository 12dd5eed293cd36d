/*
 * Redraws the black list from ChatRoomDataManager.BlackList on every opening and after every
 * removal. A hidden template row sits in the layout. Each redraw destroys the copies made by the
 * previous one, then makes one active copy per entry under the template's parent. EmptyInfo is
 * shown only when the list has no entries.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The hero's black list: a row a player (a copy of the hidden "BlackListItem" with the name
    /// and "btn_remove", which takes the player off the list), or "EmptyInfo" when it is empty.
    /// </summary>
    public class BlackListPopupUI : MMUIBaseWindow
    {
        private GameObject btn_close;

        /// <summary>
        /// Stays in the layout and is never shown or destroyed. Only its copies are.
        /// </summary>
        private GameObject itemTemplate;

        private GameObject emptyInfo;

        /// <summary>
        /// Copies from the last redraw, so the next redraw can remove exactly these.
        /// </summary>
        private readonly List<GameObject> rows = new List<GameObject>();

        public override void LoadContent()
        {
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            itemTemplate = MMUIHelper.FindDeepChild(gameObject, "BlackListItem").gameObject;
            emptyInfo = MMUIHelper.FindDeepChild(gameObject, "EmptyInfo").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = btn => MMUIManager.Instance.CloseWindow("BlackListPopup");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        private void RefreshUI()
        {
            foreach (var row in rows)
            {
                Destroy(row);
            }
            rows.Clear();
            List<BlackListInfo> list = ChatRoomDataManager.Instance.BlackList;
            // With three entries this gives rows BlackListItem_0 to BlackListItem_2, and EmptyInfo
            // is hidden.
            for (int i = 0; i < list.Count; i++)
            {
                // Taken per entry, so each remove button removes the player on its own row.
                BlackListInfo info = list[i];
                GameObject row = (GameObject)Instantiate(itemTemplate);
                row.name = "BlackListItem_" + i;
                row.transform.parent = itemTemplate.transform.parent;
                row.SetActive(true);
                MMUIHelper.FindDeepChild<UILabel>(row, "label_name").text = info.Name;
                UIEventListener.Get(MMUIHelper.FindDeepChild(row, "btn_remove").gameObject).onClick = btn =>
                {
                    // The player is removed by UUID, and then the whole list is rebuilt. This
                    // destroys the row whose button was just tapped.
                    ChatRoomDataManager.Instance.RemoveFromBlackList(info.UUID);
                    RefreshUI();
                };
                rows.Add(row);
            }
            emptyInfo.SetActive(list.Count == 0);
        }
    }
}
