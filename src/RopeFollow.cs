using UnityEngine;

public class RopeFollow : MonoBehaviour {

    public GameObject ytarget;
    public GameObject xzTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Takes x and z from one target and height from the other.
        transform.position = new Vector3(xzTarget.transform.position.x, ytarget.transform.position.y, xzTarget.transform.position.z);
	}
}
