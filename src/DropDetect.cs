/*
 * On each trigger entry, finds the matching entry in Main's clipDollData. It deactivates that
 * entry's object, moves the entry into dolls and removes it from Main's list.
 */
using UnityEngine;
using System.Collections;


public class DropDetect : MonoBehaviour
{
	public ArrayList dolls = new ArrayList();
	void Start()
	{

	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider collision)
	{
		Debug.Log("haha");
		ArrayList l = GameObject.Find("Main").GetComponent<Main>().clipDollData;
		foreach (ClipDollData cd in l)
		{
			if (cd.obj == collision.gameObject)
			{
				dolls.Add(cd);
				cd.obj.SetActiveRecursively(false);
				Debug.Log("destroy" + cd.name);
			}
		}
		// Removal runs after the scan because changing an ArrayList during foreach throws.
		foreach (ClipDollData cd in dolls)
		{
			l.Remove(cd);
		}
	}
}
