using IxdeZo.Data;

/// <summary>
/// The sprite names of a pet's icon (its ID) and frame. Art is not shipped; the names only have to
/// be stable.
/// </summary>
public static class PetUIUtil
{
    public static string GetPetIconName(PetInfo pet)
    {
        return "pet_" + pet.PetID;
    }

    public static string GetPetFrameName(PetInfo pet)
    {
        return "kuang_1";
    }
}
