using UnityEngine;

namespace IxdeZo.Role
{
    /// <summary>
    /// The material of a role's model: a hit makes it flash for FlashSeconds.
    /// </summary>
    public class MaterialCpt : MonoBehaviour
    {
        public float FlashSeconds = 0.1f;
        public float FlashRemain;

        public void HitedFx()
        {
            FlashRemain = FlashSeconds;
        }

        private void Update()
        {
            FlashRemain = Mathf.Max(0f, FlashRemain - Time.deltaTime);
        }
    }
}
