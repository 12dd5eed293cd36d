using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.Fashion
{
    /// <summary>
    /// The fashion a hero model wears: the fashion ID at each position (and the body by the
    /// upgrade level). No model is drawn, so it keeps what it wears.
    /// </summary>
    public class FashionCpt : MonoBehaviour
    {
        public FashionCptData CurFashion;

        public void SetFashion(FashionCptData data, int layer)
        {
            CurFashion = data;
        }
    }
}
