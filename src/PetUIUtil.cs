using FensaVel.UI;
using IxdeZo.Data;

/// <summary>
/// Sprite names of a pet: its icon is its ID, and every pet has the same frame.
/// </summary>
public static class PetUIUtil
{
    public static string GetPetIconName(PetInfo pet)
    {
        return pet.PetID.ToString();
    }

    public static string GetPetFrameName(PetInfo pet)
    {
        return "kuang_5";
    }

    /// <summary>The sprite of the pet's skill: "petSkill_" and the pet's ID.</summary>
    public static string GetPetSkillName(PetInfo pet)
    {
        return "petSkill_" + pet.PetID;
    }

    /// <summary>Shows the pet before and after its star-up.</summary>
    public static void ShowPetStarUp(PetInfo oldPet, PetInfo newPet)
    {
        MMUIManager.Instance.OpenWindow("PetStarUpPopup", MMUIHelper.Hash("oldValue", oldPet, "newValue", newPet));
    }

    /// <summary>Shows the pet's skill before and after it rose.</summary>
    public static void ShowPetSkillUp(PetSkillInfo oldSkill, PetSkillInfo newSkill)
    {
        MMUIManager.Instance.OpenWindow("PetSkillUpPopup", MMUIHelper.Hash("oldValue", oldSkill, "newValue", newSkill));
    }
}
