using UnityEngine;

public class RotateCtrl : MonoBehaviour {


    
    public float x;
    public float y;
    public float z;

	public float speed=10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins each axis at that value times speed degrees per second. With y 1 and speed 10,
        // that is 10 degrees per second.
        transform.Rotate(new Vector3(x * speed * Time.deltaTime, y * speed * Time.deltaTime, z * speed * Time.deltaTime));
	}
}
