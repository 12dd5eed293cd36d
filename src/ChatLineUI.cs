using UnityEngine;

/// <summary>
/// Attaching this adds no behaviour because Start and Update are empty.
/// </summary>
public class ChatLineUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
