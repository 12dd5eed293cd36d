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
}
