using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// Builds the 3D models that windows show as previews.
    /// </summary>
    public static class ModelShowHelper
    {
        /// <summary>
        /// The preview model of a hero class. Model art is not shipped, so this is a blank object
        /// named after the class, that wears fashions (FashionCpt).
        /// </summary>
        public static GameObject CreateHeroShowModel(HeroType heroType)
        {
            GameObject model = new GameObject(heroType.ToString());
            model.AddComponent<IxdeZo.Fashion.FashionCpt>();
            return model;
        }
    }
}
