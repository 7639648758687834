/*
 * Each frame, gives three objects the same Z angle, turned 0, 120 and 240 degrees about Y.
 */
using UnityEngine;

public class Jia : MonoBehaviour {
    public GameObject j1;
    public GameObject j2;
    public GameObject j3;

    public float angle=0;
	
	void Start () {
	
	}
	
	void Update () {
        j1.transform.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
        j2.transform.localRotation = Quaternion.Euler(new Vector3(0,120,angle));
        j3.transform.localRotation = Quaternion.Euler(new Vector3(0,240,angle));
	}
}
