/*
 * Switches a button between two sprite names for its on and off looks. Awake caches the UISprite
 * and UIButton on the same GameObject, so SetActive only works after Awake has run.
 */
using UnityEngine;

public class ToggleButtonhelper : MonoBehaviour {

        private UISprite theSprite;
        private UIButton theButton;

        // Use this for initialization
        void Awake () {
            theSprite = GetComponent<UISprite>();
            theButton = GetComponent<UIButton>();
	    }

        public void SetActive(bool isActive) {
            if (isActive) {
                // Sets both the current sprite and the button's normalSprite, so the button keeps
                // the chosen look when it returns to its normal state.
                theSprite.spriteName = "4.1_button_2_1";
                theButton.normalSprite = "4.1_button_2_1";
            } else {
                theSprite.spriteName = "4.1_button_2_2";
                theButton.normalSprite = "4.1_button_2_2";
            }            
        }
}
