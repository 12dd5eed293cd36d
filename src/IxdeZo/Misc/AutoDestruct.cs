using UnityEngine;

namespace IxdeZo.Misc
{
    /// <summary>
    /// An effect object that destroys itself LifeTime seconds after it is enabled (0: it stays).
    /// </summary>
    public class AutoDestruct : MonoBehaviour
    {
        public float LifeTime;
        private float _age;

        private void OnEnable()
        {
            _age = 0f;
        }

        private void Update()
        {
            _age += Time.deltaTime;
            if (LifeTime > 0f && _age >= LifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
