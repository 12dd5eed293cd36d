/*
 * Lifts the UIPanel on this object to depth 5000 and sorting order 2000 each time it is enabled.
 */
using UnityEngine;

public class BlockUIHelper : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}

	void OnEnable() {
		this.GetComponent<UIPanel> ().depth = 5000;
		this.GetComponent<UIPanel>().sortingOrder = 2000;
	}
}
