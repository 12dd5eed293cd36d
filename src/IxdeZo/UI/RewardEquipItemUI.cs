/*
 * Shows an equipment reward: icon and frame sprites chosen from the reward's Equip, the
 * equipment's local name and the amount.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class RewardEquipItemUI : MonoBehaviour, IRewardSet
    {
        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        CommonRewardData thisEquipInfo;
        /// <summary>
        /// The child lookups run here on every call instead of in Awake. This means the item works
        /// even if it is set before Awake, but the lookups repeat each time.
        /// </summary>
        public void SetThisRewardInfo(CommonRewardData reward)
        {
            LoadContent();
            thisEquipInfo = reward;
            RefreshUI();
        }

        UISprite equipIcon;
        UISprite equipFrame;
        UILabel label_name;
        UILabel label_num;

        public void LoadContent()
        {
            equipIcon = GetComponent<UISprite>();
            equipFrame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
        }

        public void RefreshUI()
        {
            // All four widgets are used without null checks. The object therefore needs its own
            // UISprite and frame, label_name and label_num children.
            equipIcon.spriteName = EquipUIUtil.GetEquipSpriteName(thisEquipInfo.Equip);
            equipFrame.spriteName = EquipUIUtil.GetEquipFrameSpriteName(thisEquipInfo.Equip);
            label_num.text = MMUIHelper.BuildString("x", thisEquipInfo.Value);
            label_name.text = thisEquipInfo.Equip.LocalName;
        }
    }
}
