using UnityEngine;

public class CameraConfig : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Forces a width-to-height ratio of 0.6 (e.g. 600 by 1000) whatever the screen shape.
		GetComponent<Camera> ().aspect = 0.6f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
