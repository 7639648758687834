/*
 * Shows this object's particles at size 2.5 while any Doll-tagged object is within 2 units of its
 * height and Main's claw is past step 2, and at size 0 otherwise. They are also hidden during step
 * 7 of a run. Main is found by the object name "Main" in Start.
 */
using UnityEngine;

public class ParticleEffects : MonoBehaviour {


	public ParticleSystem psystem;
    Main main;
	// Use this for initialization
	void Start () {

        main = GameObject.Find("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
        if (returnHasDoll() && main.step > 2)
        {
            psystem.startSize = 2.5f;
        }
        else { 
            psystem.startSize = 0f;
        }

        if (main.gameState == "run" && main.step == 7) {
            psystem.startSize = 0f;
        }
        

	}
    bool returnHasDoll()
    {
        GameObject[] clips = GameObject.FindGameObjectsWithTag("Doll");
        for (int i = 0; i < clips.Length; i++)
        {
            // Only height is compared; x and z are ignored.
            if (Mathf.Abs(clips[i].transform.position.y - transform.position.y) < 2)
            {
                return true;
            }
        }
        return false;
    }

    GameObject onObj;

    void OnTriggerEnter(Collider other){
        onObj = other.gameObject;
        Debug.Log(other.gameObject.name);
    }
    void OnTriggerExit(Collider other) {

    }
}
