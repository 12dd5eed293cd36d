/*
 * Fills in one reward icon inside a mail or reward row. Awake finds the bg, Edge, ItemLabel and
 * Icon children. InitialMailItem sets the frame sprite, icon sprite and label text from a
 * CommonRewardData according to its type. UpdateDepth stacks the sprites above a given depth.
 * Awake must run before the other two methods, since both write through the children it finds.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class MailItemUI : MonoBehaviour 
    {
        GameObject bg;
        GameObject Edge;
        GameObject ItemLabel;
        GameObject Icon;

        public  void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }
        public  void Obsolete()
        {
        }
        public void EventHandler(string key, Hashtable hash)
        {
        }

        // Use this for initialization
        void Awake()
        {
            // Each child is looked up by name under this object. UpdateDepth and InitialMailItem
            // then use these fields without looking anything up again.
            bg = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "bg").gameObject;
            Edge = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "Edge").gameObject;
            ItemLabel = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "ItemLabel").gameObject;
            Icon = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "Icon").gameObject;
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// bg goes one step above rootDepth, and the frame, label and icon go two steps above, so
        /// they draw over bg. For example, rootDepth 10 gives bg 11 and the other three 12.
        /// </summary>
        public void UpdateDepth(int rootDepth)
        {
            bg.GetComponent<UISprite>().depth = rootDepth + 1;
            Edge.GetComponent<UISprite>().depth = rootDepth + 2;
            ItemLabel.GetComponent<UILabel>().depth = rootDepth + 2;
            Icon.GetComponent<UISprite>().depth = rootDepth + 2;
        }

        public void InitialMailItem( CommonRewardData thisItem)
        {
            // A reward type with no case below leaves all three widgets as the prefab set them.
            switch(thisItem.RewardType)
            {
                case CommonRewardType.Gold:
                    // The currency-like types use a fixed frame, a fixed icon sprite and a
                    // localized label holding the amount. Each of these types has its own format
                    // key.
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    Icon.GetComponent<UISprite>().spriteName = "ding_5_1";
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_200", thisItem.Value.ToString());
                    break;

                case CommonRewardType.CourageEssence:
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    Icon.GetComponent<UISprite>().spriteName = "ding_5_21";
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_201", thisItem.Value.ToString());
                    break;

                case CommonRewardType.Diamond:
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    Icon.GetComponent<UISprite>().spriteName = "ding_5_2";
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_202", thisItem.Value.ToString());
                    break;

                case CommonRewardType.Melten:
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    Icon.GetComponent<UISprite>().spriteName = "ding_5_5";
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_203", thisItem.Value.ToString());
                    break;

                case CommonRewardType.Honour:
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    Icon.GetComponent<UISprite>().spriteName = "ding_5_3";
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_204", thisItem.Value.ToString());
                    break;

                case CommonRewardType.Item:
                    // The count is appended after the item's localized name, so a Value of 5 gives
                    // the name followed by " x5".
                    ItemLabel.GetComponent<UILabel>().text = string.Format(thisItem.Item.LocalName + " x{0}", thisItem.Value);
                    Icon.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(thisItem.Item);
                    // Items, equipment and jewels take both their icon and their frame from UI
                    // util helpers, so their frame can differ per entry. Most of the other cases
                    // use the same fixed frame sprite.
                    Edge.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(thisItem.Item);
                    break;

                case CommonRewardType.Equip:
                    // Equip, Fashion, FashionReward, Genius, Pet and Jewel rewards show only a
                    // name, with no count.
                    ItemLabel.GetComponent<UILabel>().text = thisItem.Equip.LocalName;
                    Icon.GetComponent<UISprite>().spriteName = EquipUIUtil.GetEquipSpriteName(thisItem.Equip);
                    Edge.GetComponent<UISprite>().spriteName = EquipUIUtil.GetEquipFrameSpriteName(thisItem.Equip);
                    break;

                case CommonRewardType.Fashion:
                    ItemLabel.GetComponent<UILabel>().text = thisItem.fashion.LocalName;
                    Icon.GetComponent<UISprite>().spriteName = EquipUIUtil.GetFashionSpriteName(thisItem.fashion);
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case CommonRewardType.FashionReward:
                    // The fashion is looked up from the reward's RewardId through FashionManager,
                    // then drawn like a Fashion reward.
                    var fashion =FashionManager.Instance.GetFashionByRewardId(thisItem.FashionReward.RewardId);
                    ItemLabel.GetComponent<UILabel>().text = fashion.LocalName;
                    Icon.GetComponent<UISprite>().spriteName = EquipUIUtil.GetFashionSpriteName(fashion);
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case CommonRewardType.GeniusFrag:
                    // GeniusFrag and PetFrag share one format key, filled with the name and then
                    // the count.
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_205", thisItem.Genius.LocalName, thisItem.Value.ToString());
                    Icon.GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusIconSprite(thisItem.Genius);
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case CommonRewardType.Genius:
                    ItemLabel.GetComponent<UILabel>().text = thisItem.Genius.LocalName;
                    Icon.GetComponent<UISprite>().spriteName = GeniusUIUtil.GetGeniusIconSprite(thisItem.Genius);
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case CommonRewardType.Pet:
                    // The Pet and PetFrag cases set no frame sprite, so Edge keeps whatever sprite
                    // it already had.
                    ItemLabel.GetComponent<UILabel>().text = thisItem.pet.LocalName;
                    Icon.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetIconName(thisItem.pet);
                    break;

                case CommonRewardType.PetFrag:
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_205", thisItem.pet.LocalName, thisItem.Value.ToString());
                    Icon.GetComponent<UISprite>().spriteName = PetUIUtil.GetPetIconName(thisItem.pet);
                    break;

                case CommonRewardType.GuildGold:
                    ItemLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_206", thisItem.Value.ToString());
                    Icon.GetComponent<UISprite>().spriteName = "ding_5_15";
                    Edge.GetComponent<UISprite>().spriteName = "kuang_1";
                    break;

                case CommonRewardType.Jewel:
                    ItemLabel.GetComponent<UILabel>().text = thisItem.jewel.LocalName;
                    Icon.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelSpriteName(thisItem.jewel);
                    Edge.GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelFrameName(thisItem.jewel);
                    break;
            }

        }
    }

}
