using UnityEngine;

namespace FensaVel.UI
{
    /// <summary>
    /// The UI camera that PetCultivateWindow names (by an alias it does not use further).
    /// </summary>
    public class UICamera : MonoBehaviour
    {
    }
}
