using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// Row of the add-friend page (a recommended or searched player): its button asks the player to
    /// be friends; once asked, the row shows that instead.
    /// </summary>
    public class FriendSendItem : BaseFriendsItem
    {
        private GameObject btn_add;
        private GameObject btn_isApply;

        protected override void LoadContent()
        {
            base.LoadContent();
            btn_add = MMUIHelper.FindDeepChild(gameObject, "btn_add").gameObject;
            btn_isApply = MMUIHelper.FindDeepChild(gameObject, "btn_isApply").gameObject;
            UIEventListener.Get(btn_add).onClick = go => FriendsManager.Instance.SendFriendRequest(thisFriendInfo);
        }

        public override void RefreshUI()
        {
            base.RefreshUI();
            btn_add.SetActive(!thisFriendInfo.IsApply);
            btn_isApply.SetActive(thisFriendInfo.IsApply);
        }
    }
}
