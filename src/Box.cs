using UnityEngine;

public class Box : MonoBehaviour {

	public GameObject followTarget;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Copies the target's x and z every frame but keeps this object's own height.
		transform.position = new Vector3 (followTarget.transform.position.x, transform.position.y, followTarget.transform.position.z);
	}
}
