/*
 * Shows a pet reward either as a whole pet or as fragments. The icon and frame come from the
 * reward's pet, and the reward type decides the name suffix and whether the fragTips hint shows.
 * Awake caches the widgets by name, and SetThisRewardInfo stores the reward and redraws.
 */
using IxdeZo;
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

public class PetRewardItemUI : MonoBehaviour,IRewardSet
{
    UISprite PetIcon;
    UILabel label_name;
    UILabel label_num;
    UISprite frame;
    GameObject fragTips;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        LoadContent();
    }

    CommonRewardData thisPetInfo;
    public void SetThisRewardInfo(CommonRewardData reward)
    {
        thisPetInfo = reward;
        RefreshUI();
    }

    public void LoadContent()
    {
        PetIcon = GetComponent<UISprite>();
        label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
        label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
        fragTips = MMUIHelper.FindDeepChild(gameObject, "fragTips").gameObject;
        frame = MMUIHelper.FindDeepChild<UISprite>(gameObject, "frame");
    }

    public void RefreshUI()
    {
        // Icon and frame are set before the type check, so a pet and its fragments share the same
        // sprites.
        PetIcon.spriteName = PetUIUtil.GetPetIconName(thisPetInfo.pet);
        frame.spriteName = PetUIUtil.GetPetFrameName(thisPetInfo.pet);
        // Only the Pet type counts as whole. Any other type gets the localized suffix after the
        // pet name and shows fragTips, while the amount is written the same way in both cases.
        if (thisPetInfo.RewardType == CommonRewardType.Pet)
        {
            if (label_name != null)
                label_name.text = thisPetInfo.pet.LocalName;
            if (label_num != null)
                label_num.text = MMUIHelper.BuildString("x", thisPetInfo.Value);
            fragTips.gameObject.SetActive(false);
        }
        else
        {
            if (label_name != null)
                label_name.text = thisPetInfo.pet.LocalName + LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_120");
            if (label_num != null)
                label_num.text = MMUIHelper.BuildString("x", thisPetInfo.Value);
            fragTips.gameObject.SetActive(true);
        }
    }
}
