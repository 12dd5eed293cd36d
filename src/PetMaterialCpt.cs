using UnityEngine;

/// <summary>
/// The material of a pet's model: the colour it is shown in (PetColorType as a number).
/// </summary>
public class PetMaterialCpt : MonoBehaviour
{
    public int CurrentMaterial;

    public void SetMaterial(int colorType)
    {
        CurrentMaterial = colorType;
    }
}
