using UnityEngine;

/// <summary>
/// Needs a TweenPosition on the same object. D plays it forward, and A plays it in reverse.
/// </summary>
public class TestTweenPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.D)) {
			GetComponent<TweenPosition>().PlayForward();
		}
		if (Input.GetKeyDown(KeyCode.A)) {
			GetComponent<TweenPosition>().PlayReverse();
		}
	}
}
