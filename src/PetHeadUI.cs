/*
 * Shows one pet's portrait with its frame, star row, a "new" badge and a rank badge. Awake finds
 * the child widgets once, so SetPet, RefreshUI and Refresh only work after it has run. SetPet
 * stores the PetInfo and redraws everything. Refresh redraws only the icon, frame and stars,
 * leaving the badges and the button's normal sprite as they were. SetActive toggles only the
 * "chosen" highlight, not the whole object.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

public class PetHeadUI : MonoBehaviour {

    private GameObject stars;
    private UISprite petHead;
    private GameObject chosen;
    private GameObject haveNew;
    private GameObject rank_sprite;
    private UILabel label_rank;

    public PetInfo thisPet;

    void Awake()
    {
        LoadContent();
    }

    private void LoadContent()
    {
        stars = MMUIHelper.FindDeepChild(gameObject, "stars").gameObject;
        petHead = MMUIHelper.FindDeepChild<UISprite>(gameObject, "petHead");
        chosen = MMUIHelper.FindDeepChild(gameObject, "chosen").gameObject;
        haveNew = MMUIHelper.FindDeepChild(gameObject, "haveNew").gameObject;
        rank_sprite = MMUIHelper.FindDeepChild(gameObject, "rank_sprite").gameObject;
        label_rank = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_rank");
    }

    public void SetPet(PetInfo pet)
    {
        thisPet = pet;
        RefreshUI();
    }

    public void RefreshUI()
    {
        petHead.spriteName = PetUIUtil.GetPetIconName(thisPet);
        // The frame goes on both the sprite and the UIButton's normal sprite, because the NGUI
        // button puts normalSprite back when it returns to its normal state.
        GetComponent<UISprite>().spriteName = PetUIUtil.GetPetFrameName(thisPet);
        GetComponent<UIButton>().normalSprite = PetUIUtil.GetPetFrameName(thisPet);

        stars.GetComponent<PetStarHelper>().CreateStar((int)thisPet.CurrentStar);

        // The badge shows when any one of a level, star or skill upgrade is available.
        if (thisPet.IsPetLevelAvailable || thisPet.IsPetStarAvailable || thisPet.IsPetSkillAvailable)
        {
            haveNew.SetActive(true);
        }
        else
        {
            haveNew.SetActive(false);
        }

        rank_sprite.SetActive(thisPet.HasRank);
        // The rank text is written even when the badge is hidden.
        label_rank.text = thisPet.PetRank.ToString();
    }
    public void Refresh(PetInfo pet)
    {
        thisPet = pet;

        petHead.spriteName = PetUIUtil.GetPetIconName(thisPet);
        GetComponent<UISprite>().spriteName = PetUIUtil.GetPetFrameName(thisPet);
        stars.GetComponent<PetStarHelper>().CreateStar((int)thisPet.CurrentStar);
    }

    public void SetActive(bool isChose)
    {
        if (isChose == true)
        {
            chosen.SetActive(true);
        }
        else
        {
            chosen.SetActive(false);
        }

    }
}
