using UnityEngine;

namespace IxdeZo.AI
{
    /// <summary>
    /// The AI component of a monster's model; the boss preview switches it off.
    /// </summary>
    public class MonsterAICpt : MonoBehaviour
    {
    }
}
