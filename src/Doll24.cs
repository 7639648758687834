/*
 * Swings two objects back and forth about their local x axis. Each angle moves at 50 degrees per
 * second and reverses at plus or minus 50, and the two start out moving in opposite directions.
 */
using UnityEngine;

public class Doll24 : MonoBehaviour {

	public GameObject f0;
	public GameObject f1;
	public float a0 = 0;
	public float a1 = 0;
	private int d1 = 1,d0 = -1; 

	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update ()
    {
		a0 += d0 * 50 * Time.deltaTime;
		if (a0 > 50)
		{
			a0 = 50;
			d0 = -1;
		}
		if (a0 < -50)
		{
			d0 = 1;
			a0 = -50;
		}
		f0.transform.localRotation = Quaternion.Euler(new Vector3(a0,0,0));

		a1 += d1*50 * Time.deltaTime;
		if (a1 > 50)
		{
			a1 = 50;
			d1 = -1;
		}
		if (a1 < -50)
		{
			d1 = 1;
			a1 = -50;
		}
		f1.transform.localRotation = Quaternion.Euler(new Vector3(a1,0,0));
    }
}
