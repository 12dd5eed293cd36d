using UnityEngine;

namespace Wellavia
{
    /// <summary>
    /// A drag area behind a 3D preview: dragging across it sideways turns DragedModel about its
    /// vertical axis.
    /// </summary>
    public class DragModel : MonoBehaviour
    {
        public GameObject DragedModel;

        /// <summary>
        /// Degrees turned per pixel dragged.
        /// </summary>
        private const float RotateSpeed = 0.5f;

        /// <summary>
        /// NGUI's drag message: a drag to the right turns the model to the right.
        /// </summary>
        private void OnDrag(Vector2 delta)
        {
            if (DragedModel != null)
            {
                DragedModel.transform.Rotate(new Vector3(0f, -delta.x * RotateSpeed, 0f));
            }
        }
    }
}
