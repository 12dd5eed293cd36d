/*
 * Shows or hides the "haveNew" marker child of an activity button; Awake looks up the child once.
 */
using UnityEngine;

namespace IxdeZo.UI
{
    public class ActivityButtonUI : MonoBehaviour
    {

        private GameObject _new;

        void Awake()
        {
            _new = transform.FindChild("haveNew").gameObject;
        }

        public void SetNewState(bool active)
        {
            if(_new != null)
            _new.SetActive(active);
        }
    }
}
